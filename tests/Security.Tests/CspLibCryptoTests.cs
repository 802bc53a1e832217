/*
 * Checks CSPLibNET's digests, ciphers, signatures and encoded messages against .NET, BouncyCastle
 * and the openssl command line, reading each message on the other side and, where possible,
 * producing it there and reading it back here. Three helpers supply keys: Ec and Rsa build a
 * self-signed certificate with .NET and re-read it into a library Certificate, while Dstu builds
 * both the key and the certificate inside the library. Every helper returns the parsed certificate
 * together with a PrivateKeyInfo tied to that certificate's public key info, and the facts sign,
 * seal and verify with these pairs. Most facts end by changing the data or the key and expecting
 * verification or decryption to fail.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using CSPLibNET;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Xunit;
using LibPublicKeyInfo = CSPLibNET.PublicKeyInfo;

namespace Security.Tests
{
    // 018 CSPLibNET: hashes, ciphers and signatures, and the signed and enveloped messages, checked
    // against .NET (SignedCms, EnvelopedCms, Pkcs12Info, RSA, ECDsa) and BouncyCastle where they can read them.
    public class CspLibCryptoTests
    {
        static readonly byte[] Data = Encoding.ASCII.GetBytes("The quick brown fox jumps over the lazy dog");

        /// <summary>
        /// builds a P-256 key unless another curve is given, with a certificate valid from one day
        /// ago for one year. Re-decoding the .NET certificate's raw DER gives the library its own
        /// view, whose pkinfo is paired with the exported EC private key.
        /// </summary>
        static (Certificate cert, PrivateKeyInfo key, X509Certificate2 dotnet) Ec(string cn, ECCurve? curve = null)
        {
            var ec = ECDsa.Create(curve ?? ECCurve.NamedCurves.nistP256);
            var req = new CertificateRequest("CN=" + cn + ", C=UA", ec, HashAlgorithmName.SHA256);
            req.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(req.PublicKey, false));
            // the extended key usage extension is marked critical by the true argument.
            req.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.8") }, true));
            var dotnet = req.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
            var cert = new Certificate();
            cert.DecodeByteArray(dotnet.RawData);
            return (cert, new PrivateKeyInfo(ec.ExportECPrivateKey(), cert.pkinfo), dotnet);
        }

        /// <summary>
        /// the RSA counterpart of Ec, with a 2048-bit key; the certificate itself is signed with
        /// SHA-256 and PKCS#1 padding.
        /// </summary>
        static (Certificate cert, PrivateKeyInfo key, X509Certificate2 dotnet) Rsa()
        {
            var rsa = System.Security.Cryptography.RSA.Create(2048);
            var req = new CertificateRequest("CN=RSA, C=UA", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            req.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(req.PublicKey, false));
            var dotnet = req.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
            var cert = new Certificate();
            cert.DecodeByteArray(dotnet.RawData);
            return (cert, new PrivateKeyInfo(rsa.ExportRSAPrivateKey(), cert.pkinfo), dotnet);
        }

        // a DSTU 4145 key on a named curve with a self-signed certificate made by the library
        internal static (Certificate cert, PrivateKeyInfo key) Dstu(string cn)
        {
            var pki = new LibPublicKeyInfo();
            // the numeric argument and the DKE are passed to the library as they stand, giving the
            // curve parameters that GenerateNewKey uses on the next line.
            pki.Import(Dstu4145Signer.encodeStdAlgorithm(6, Gost28147.DefaultDke, Dstu4145Signer.DSTU4145OID_DSTU), null);
            var key = pki.GenerateNewKey(Encoding.ASCII.GetBytes(cn));
            // the validity strings are fixed UTC times rather than ones taken from the clock.
            var ci = new UACertificateInfo { subject = new UASubjectInfo { commonName = cn }, validAfter = "260101000000Z", validBefore = "360101000000Z", keyUsage = 0xC8 };
            var cert = new Certificate();
            cert.Import(ci, pki);
            cert.SetSignature(key);
            var read = new Certificate();
            // encoding and decoding again hands callers the parsed form, the same form that Ec and
            // Rsa return.
            read.DecodeByteArray(cert.EncodeByteArray());
            return (read, key);
        }

        /// <summary>
        /// lets an ObjectToken, a CMSEnvelopedData or any other Codec be passed straight to the
        /// byte-level checks.
        /// </summary>
        static byte[] Encode(Codec c) => c.EncodeByteArray();

        [Fact]
        public void Each_hasher_type_gives_the_digest_of_its_algorithm()
        {
            (MessageDigest.DigestType type, byte[] expected)[] cases =
            {
                (MessageDigest.DigestType.SHA1, SHA1.HashData(Data)),
                (MessageDigest.DigestType.SHA256, SHA256.HashData(Data)),
                (MessageDigest.DigestType.SHA384, SHA384.HashData(Data)),
                (MessageDigest.DigestType.SHA512, SHA512.HashData(Data)),
                (MessageDigest.DigestType.MD5, System.Security.Cryptography.MD5.HashData(Data)),
                (MessageDigest.DigestType.MD4, Bc(new Org.BouncyCastle.Crypto.Digests.MD4Digest())),
                (MessageDigest.DigestType.MD2, Bc(new Org.BouncyCastle.Crypto.Digests.MD2Digest())),
                (MessageDigest.DigestType.DSTU256, Bc(new Org.BouncyCastle.Crypto.Digests.Dstu7564Digest(256))),
                (MessageDigest.DigestType.DSTU512, Bc(new Org.BouncyCastle.Crypto.Digests.Dstu7564Digest(512))),
            };
            // each algorithm is checked twice, once as a one-shot EvalHash and once split into 10
            // and 33 bytes, so the streaming path must carry its state across updates.
            foreach (var (type, expected) in cases)
            {
                var hasher = new BaseHasher(type);
                Assert.Equal(expected, hasher.EvalHash(Data));
                // getHashSize has to agree with the real digest length, for example 20 for SHA-1
                // and 64 for DSTU512.
                Assert.Equal(expected.Length, hasher.getHashSize());
                hasher.InitHash();
                hasher.UpdateHash(Data.Take(10).ToArray());
                hasher.UpdateHash(Data.Skip(10).ToArray());
                Assert.Equal(expected, hasher.FinalHash());
            }
            // a registered OID gives its hasher
            Assert.Equal(SHA384.HashData(Data), ((CSPLibNET.Interface.Hasher)new ObjectToken().CreateObject(BaseHasher.SHA384OID)).EvalHash(Data));
            Assert.Throws<CryptoLibException>(() => new BaseHasher(MessageDigest.DigestType.SHA1).FinalHash());
        }

        /// <summary>
        /// feeds all of Data to the BouncyCastle digest and returns its output, which is the
        /// reference for the algorithms .NET lacks.
        /// </summary>
        static byte[] Bc(Org.BouncyCastle.Crypto.IDigest digest)
        {
            digest.BlockUpdate(Data, 0, Data.Length);
            return Org.BouncyCastle.Security.DigestUtilities.DoFinal(digest);
        }

        [Fact]
        public void Gost_hash_and_hmac_follow_the_dke()
        {
            var hasher = new Gost34311Hasher();
            byte[] h = hasher.EvalHash(Data);
            var other = new Gost34311Hasher();
            byte[] dke = Gost28147.DefaultDke;
            // flipping bits in the first byte of the DKE gives a different substitution table, so
            // the hash has to change.
            dke[0] ^= 0x11;
            other.setDKE(dke);
            Assert.NotEqual(h, other.EvalHash(Data));
            // HMAC over the library's hasher agrees with .NET's HMAC for SHA-256
            var mac = new CSPLibNET.HMAC(BaseHasher.SHA256);
            // a 100-byte key is longer than SHA-256's 64-byte block, so HMAC hashes the key first
            // and this case covers that path.
            mac.SetKey(new byte[100]);
            Assert.Equal(HMACSHA256.HashData(new byte[100], Data), mac.EvalHash(Data));
        }

        [Fact]
        public void Rsa_ecdsa_and_dstu_signatures_verify_and_fail_on_changed_data()
        {
            var rsa = Rsa();
            // .NET verifies with SHA-1 and PKCS#1 v1.5, so the library's signature under
            // rsaEncryption with a null hasher must use that hash and padding.
            byte[] rsaSig = rsa.key.EvalDataSign(Data, rsa.cert.GetPublicKeyAlgorithm(), null);
            Assert.True(rsa.dotnet.GetRSAPublicKey().VerifyData(Data, rsaSig, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
            byte[] netSig = rsa.dotnet.GetRSAPrivateKey().SignData(Data, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
            // the reverse direction: the library verifies a signature made by .NET.
            Assert.True(rsa.cert.pkinfo.VerifyDataSign(Data, netSig, rsa.cert.GetPublicKeyAlgorithm(), null));

            var ec = Ec("EC");
            byte[] ecSig = ec.key.EvalDataSign(Data, ec.cert.GetPublicKeyAlgorithm(), null);
            // the library's ECDSA signature has to be the DER SEQUENCE of r and s, the form named
            // here, and hashed with SHA-256.
            Assert.True(ec.dotnet.GetECDsaPublicKey().VerifyData(Data, ecSig, HashAlgorithmName.SHA256, DSASignatureFormat.Rfc3279DerSequence));

            var dstu = Dstu("DSTU");
            byte[] dstuSig = dstu.key.EvalDataSign(Data, dstu.cert.GetPublicKeyAlgorithm(), null);
            Assert.True(dstu.cert.pkinfo.VerifyDataSign(Data, dstuSig, dstu.cert.GetPublicKeyAlgorithm(), null));
            // naming the GOST 34.311 hasher explicitly must give the same result as the default
            // chosen when the hasher is null.
            Assert.True(dstu.cert.pkinfo.VerifyDataSign(Data, dstuSig, dstu.cert.GetPublicKeyAlgorithm(), new ObjectToken(Gost34311Hasher.getoid(), null)));
            Assert.True(dstu.cert.pkinfo.VerifyKeyPair(dstu.key.getBytes()));
            // the certificate is checked against itself as issuer, which works only because Dstu
            // signed it with its own key.
            Assert.True(dstu.cert.VerifySignature(dstu.cert));

            // cloning keeps the shared Data unchanged; a single flipped bit must break all three
            // signature kinds.
            byte[] changed = (byte[])Data.Clone();
            changed[0] ^= 1;
            Assert.False(rsa.cert.pkinfo.VerifyDataSign(changed, netSig, rsa.cert.GetPublicKeyAlgorithm(), null));
            Assert.False(ec.cert.pkinfo.VerifyDataSign(changed, ecSig, ec.cert.GetPublicKeyAlgorithm(), null));
            Assert.False(dstu.cert.pkinfo.VerifyDataSign(changed, dstuSig, dstu.cert.GetPublicKeyAlgorithm(), null));
            Assert.False(dstu.cert.pkinfo.VerifyKeyPair(Dstu("Other").key.getBytes()));
        }

        [Fact]
        public void Signed_request_is_read_by_dotnet_and_its_extensions_back_into_UARequestInfo()
        {
            var ec = Ec("Key");
            var p10 = new PKCS10();
            var ri = new UARequestInfo { keyUsage = 0x80, qualified = true, limitValue = true, currencyCode = "UAH", amount = 1000, exponent = 2, keyInDevice = true, basicConstraints = true, extKeyUsageExt = new[] { "1.2.3.4" } };
            ri.subject = new UASubjectInfo { commonName = "Requester", EDRPOU = "12345678", DRFO = "1234567890", email = "r@test.ua", organizationName = "Org" };
            p10.Import(ri, ec.cert.pkinfo);
            p10.SetSignature(ec.key);
            byte[] der = p10.EncodeByteArray();
            // without UnsafeLoadCertificateExtensions, .NET would not expose the request's
            // extensions for the checks below.
            var read = CertificateRequest.LoadSigningRequest(der, HashAlgorithmName.SHA256, CertificateRequestLoadOptions.UnsafeLoadCertificateExtensions); // checks the signature
            Assert.Contains("CN=Requester", read.SubjectName.Name);
            var keyUsage = read.CertificateExtensions.Single(e => e.Oid.Value == "2.5.29.15");
            Assert.Equal(X509KeyUsageFlags.DigitalSignature, new X509KeyUsageExtension(keyUsage, false).KeyUsages);
            // fixes the exact order in which the library writes the request's extensions, so a
            // change in that order fails here.
            Assert.Equal(new[] { "2.5.29.9", "2.5.29.17", "2.5.29.37", "2.5.29.15", "2.5.29.32", "1.3.6.1.5.5.7.1.3", "2.5.29.14", "2.5.29.19" },
                read.CertificateExtensions.Select(e => e.Oid.Value).ToArray());

            var back = new PKCS10();
            back.DecodeByteArray(der);
            var info = back.toUARequestInfo();
            Assert.Equal(("12345678", "1234567890", "r@test.ua", "Org"), (info.subject.EDRPOU, info.subject.DRFO, info.subject.email, info.subject.organizationName));
            Assert.Equal((0x80, true, true, "UAH", 1000, 2, true, true), (info.keyUsage, info.qualified, info.limitValue, info.currencyCode, info.amount, info.exponent, info.keyInDevice, info.basicConstraints));
            Assert.Equal(new[] { "1.2.3.4" }, info.extKeyUsageExt);
        }

        [Fact]
        public void Signed_data_with_cades_attributes_is_checked_by_dotnet_bouncycastle_and_both_ways()
        {
            var rsa = Rsa();
            var attrs = new ObjectTokenList();
            var now = DateTime.UtcNow.AddSeconds(-1);
            attrs.add(new ObjectToken().setObject(SigningTime.getoid(), new SigningTime(now.ToString("yyMMddHHmmss") + "Z")));
            // the true argument embeds the content, which is why SignedCms finds Data in
            // ContentInfo.Content.
            var signed = new CMSSignedData(new CMSContent(Data), rsa.key, rsa.cert, true, attrs);
            byte[] der = Encode(new ObjectToken().setObject(signed));

            var cms = new SignedCms();
            cms.Decode(der);
            // the true argument asks .NET to check the signature only and not to build a
            // certificate chain.
            cms.CheckSignature(true);
            Assert.Equal(Data, cms.ContentInfo.Content);
            // signed and written in DER order, so that BouncyCastle, which checks the DER of the attributes, verifies too
            var signedAttrs = cms.SignerInfos[0].SignedAttributes.Cast<CryptographicAttributeObject>().Select(a => a.Oid.Value).ToArray();
            Assert.Equal(new[] { "1.2.840.113549.1.9.3", "1.2.840.113549.1.9.5", "1.2.840.113549.1.9.4", "1.2.840.113549.1.9.16.2.47" }, signedAttrs);
            // index 1 is the signing time, the second entry in the order asserted just above.
            Assert.Equal(now.ToString("s"), ((Pkcs9SigningTime)cms.SignerInfos[0].SignedAttributes[1].Values[0]).SigningTime.ToString("s"));
            var ec = Ec("EC signer");
            byte[] ecDer = Encode(new ObjectToken().setObject(new CMSSignedData(new CMSContent(Data), ec.key, ec.cert, true, attrs)));
            // BouncyCastle has to accept both the RSA and the EC message, each against its own
            // signer's certificate.
            foreach (var (message, cert) in new[] { (der, rsa.dotnet), (ecDer, ec.dotnet) })
                Assert.True(new Org.BouncyCastle.Cms.CmsSignedData(message).GetSignerInfos().GetSigners().Single()
                    .Verify(new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(cert.RawData)));

            var read = new ObjectToken();
            read.DecodeByteArray(der);
            // the library verifies its own message after a full encode and decode round trip.
            Assert.True(((CMSSignedData)read.getObject()).VerifySignature(null));

            // .NET signs here and the library has to verify it, covering the attribute set that
            // .NET chooses.
            var net = new SignedCms(new ContentInfo(Data));
            net.ComputeSignature(new CmsSigner(rsa.dotnet));
            var fromNet = new ObjectToken();
            fromNet.DecodeByteArray(net.Encode());
            var sd = (CMSSignedData)fromNet.getObject();
            Assert.True(sd.VerifySignature(null));

            der[Array.IndexOf(der, (byte)'q')] ^= 1; // the content
            var tampered = new ObjectToken();
            tampered.DecodeByteArray(der);
            Assert.False(((CMSSignedData)tampered.getObject()).VerifySignature(null));
        }

        [Fact]
        public void Dstu_signed_data_verifies_and_names_the_signer_by_key_id()
        {
            var dstu = Dstu("Signer");
            // with false the content is not carried, so it has to be passed to VerifySignature, as
            // the next lines show.
            var signed = new CMSSignedData(new CMSContent(Data), dstu.key, dstu.cert, false);
            var read = new ObjectToken();
            read.DecodeByteArray(Encode(new ObjectToken().setObject(signed)));
            var sd = (CMSSignedData)read.getObject();
            // sid.index 1 is the choice that names the signer by key identifier.
            Assert.Equal(1, ((CSPLibNET.SignerInfo)sd.signerInfos.at(0)).sid.index);
            Assert.Throws<CryptoLibException>(() => sd.VerifySignature(null));
            Assert.True(sd.VerifySignature(null, Data));
            Assert.False(sd.VerifySignature(null, Encoding.ASCII.GetBytes("other")));
        }

        [Fact]
        public void Enveloped_data_by_key_transport_is_opened_by_dotnet_and_the_other_way()
        {
            var rsa = Rsa();
            // the arguments are the content, the recipient certificate, no sender key, the content
            // cipher OID and the key transport algorithm OID.
            var envelope = CMSEnvelopedData.EncryptData(new CMSContent(Data), rsa.cert, null, AESCypher.OID256[Constants.MODE_CBC], RSASigner.getoid());
            var cms = new EnvelopedCms();
            cms.Decode(Encode(envelope));
            // .NET has to see the AES-256-CBC OID that the library chose through
            // AESCypher.OID256[MODE_CBC].
            Assert.Equal("2.16.840.1.101.3.4.1.42", cms.ContentEncryptionAlgorithm.Oid.Value);
            cms.Decrypt(new X509Certificate2Collection(rsa.dotnet));
            Assert.Equal(Data, cms.ContentInfo.Content);
            // for the 43-byte Data in a 128-byte block, bytes 1 to 83 (128 − 43 − 2) must hold no
            // zero, and two calls must differ because the padding is random.
            byte[] padded = RSASigner.EME_PKCS1(Data, 128);
            Assert.NotEqual(padded, RSASigner.EME_PKCS1(Data, 128));
            Assert.DoesNotContain((byte)0, padded.Skip(1).Take(128 - Data.Length - 2));

            var net = new EnvelopedCms(new ContentInfo(Data), new AlgorithmIdentifier(new Oid("1.2.840.113549.3.7")));
            net.Encrypt(new CmsRecipient(SubjectIdentifierType.SubjectKeyIdentifier, rsa.dotnet, RSAEncryptionPadding.Pkcs1));
            var read = new ObjectToken();
            read.DecodeByteArray(net.Encode());
            Assert.Equal(Data, CMSEnvelopedData.DecryptData(read, null, rsa.key, rsa.cert, null).getBytes());
            Assert.Equal(new[] { Codec.toHexString(rsa.cert.getSubjectKeyId()) }, CMSEnvelopedData.EnumRecipientsPKID(read));
            // Rsa() makes a fresh 2048-bit key that cannot unwrap the content key, and no
            // certificate is given to pick the recipient.
            Assert.Throws<CryptoLibException>(() => CMSEnvelopedData.DecryptData(read, null, Rsa().key, null, null));
            // an RSA key under a hash-with-RSA algorithm, as GenerateNewKeys leaves it, has the SHA-1 key id it has under rsaEncryption
            var sha256Rsa = new ObjectToken();
            // builds the algorithm encoding for SHA-256 with RSA and imports it over the same
            // public key bytes.
            sha256Rsa.CreateObject(RSASigner.SHA256RSAOID);
            var pki = new LibPublicKeyInfo();
            pki.Import(sha256Rsa.EncodeByteArray(), rsa.cert.pkinfo.getBytes());
            Assert.Equal(rsa.cert.pkinfo.getKeyId(), pki.getKeyId());
        }

        [Fact]
        public void Enveloped_data_by_key_agreement_opens_for_the_recipient_only()
        {
            var from = Ec("From");
            var to = Ec("To");
            // the sender's certificate and key take part in the agreement; the trailing string is
            // the key agreement scheme OID and 2 is passed as the library expects it.
            var envelope = CMSEnvelopedData.EncryptData(new CMSContent(Data), from.cert, from.key, to.cert, null, AESCypher.OID128[Constants.MODE_CBC], "1.3.132.1.11.1", 2);
            var read = new ObjectToken();
            read.DecodeByteArray(Encode(envelope));
            Assert.Equal(Data, CMSEnvelopedData.DecryptData(read, null, to.key, to.cert, null).getBytes());

            // a sender key of another curve makes an ephemeral originator key, the form openssl opens (the 3DES wrap of
            // RFC 3217, the SharedInfo with the wrap's parameters); openssl's own comes without ukm
            var p384 = Ec("P-384", ECCurve.NamedCurves.nistP384);
            // the sender's P-384 key cannot agree with the recipient's P-256 key.
            var ephemeral = CMSEnvelopedData.EncryptData(new CMSContent(Data), p384.cert, p384.key, to.cert, null, AESCypher.OID128[Constants.MODE_CBC], "1.3.133.16.840.63.0.2", 2);
            var dir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllBytes(Path.Combine(dir, "envelope.der"), Encode(ephemeral));
            File.WriteAllBytes(Path.Combine(dir, "data.txt"), Data);
            // openssl receives the recipient's key and certificate as PEM files in the temporary
            // directory.
            File.WriteAllText(Path.Combine(dir, "key.pem"), to.dotnet.GetECDsaPrivateKey().ExportPkcs8PrivateKeyPem());
            File.WriteAllText(Path.Combine(dir, "cert.pem"), to.dotnet.ExportCertificatePem());
            // runs "openssl cms" in the temporary directory and returns its standard output. The
            // output is read to the end before WaitForExit, so a full pipe cannot stall the child
            // while the parent waits.
            byte[] Openssl(string args)
            {
                var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("openssl", "cms " + args) { WorkingDirectory = dir, RedirectStandardOutput = true });
                var output = new MemoryStream();
                p.StandardOutput.BaseStream.CopyTo(output);
                p.WaitForExit();
                return output.ToArray();
            }
            Assert.Equal(Data, Openssl("-decrypt -inform DER -in envelope.der -inkey key.pem -recip cert.pem"));
            var theirs = new ObjectToken();
            // openssl seals with 3DES for the recipient certificate; the library has to open it
            // with the P-256 key.
            theirs.DecodeByteArray(Openssl("-encrypt -des3 -binary -outform DER -in data.txt cert.pem"));
            // the directory is removed once both openssl runs are done and before the last check.
            Directory.Delete(dir, true);
            Assert.Equal(Data, CMSEnvelopedData.DecryptData(theirs, null, to.key, to.cert, null).getBytes());

            var dFrom = Dstu("Sender");
            var dTo = Dstu("Recipient");
            // the same key agreement path with DSTU keys and GOST 28147 CFB for the content.
            var gost = CMSEnvelopedData.EncryptData(new CMSContent(Data), dFrom.cert, dFrom.key, dTo.cert, null, Gost28147Cypher.CFBOID, "1.2.804.2.1.1.1.1.3.4", 2);
            var gostRead = new ObjectToken();
            gostRead.DecodeByteArray(Encode(gost));
            Assert.Equal(Data, CMSEnvelopedData.DecryptData(gostRead, null, dTo.key, dTo.cert, null).getBytes());
            // the recipient info's key encryption algorithm, read as an EcdhKeyExchanger, must
            // name the GOST 28147 key wrap.
            Assert.Equal(Gost28147Wrapper.getoid(), ((CSPLibNET.RecipientInfo)((CMSEnvelopedData)gostRead.getObject()).recipientInfos.at(0)).kari.encrAlg.getObject() is EcdhKeyExchanger x ? x.getoid() : null);
            var stranger = Dstu("Stranger");
            // the stranger's key, paired with the recipient's certificate, must not yield the
            // content key.
            Assert.ThrowsAny<Exception>(() => CMSEnvelopedData.DecryptData(gostRead, null, stranger.key, dTo.cert, null));
        }

        [Fact]
        public void Ocsp_and_time_stamp_messages_signed_here_verify_elsewhere()
        {
            var ec = Ec("Responder");
            var bcCert = new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(ec.dotnet.RawData);

            // no nonce, and the signer certificate is included, which is why BouncyCastle finds
            // exactly one certificate.
            var req = new OCSPRequest { includeNonce = false, includeCert = true };
            req.Import(ec.cert);
            req.SetSignature(ec.cert, ec.key);
            var bcReq = new Org.BouncyCastle.Ocsp.OcspReq(req.EncodeByteArray());
            Assert.True(bcReq.IsSigned && bcReq.Verify(bcCert.GetPublicKey()));
            Assert.Single(bcReq.GetCerts());

            // certStatus 1 with a revocation date and crlReason 4 must reach BouncyCastle as
            // RevokedStatus with reason 4.
            var certInfo = new UAOCSPCertInfo { certID = "0102", issuerNameHash = "aa", issuerKeyHash = "bb", thisUpdate = "20260101000000Z", certStatus = 1, revocationDate = "20251231000000Z", crlReason = 4 };
            var resp = new OCSPResponse();
            // the responder is named by its subject key identifier in hex.
            resp.setUAOCSPResponseInfos(new UAOCSPResponseInfos(new UAOCSPBasicResponseInfo { signerKeyIdentifier = Codec.toHexString(ec.cert.getSubjectKeyId()) }, new[] { certInfo }));
            resp.SetSignature(ec.key, ec.cert);
            var basic = (Org.BouncyCastle.Ocsp.BasicOcspResp)new Org.BouncyCastle.Ocsp.OcspResp(resp.EncodeByteArray()).GetResponseObject();
            Assert.True(basic.Verify(bcCert.GetPublicKey()));
            var revoked = (Org.BouncyCastle.Ocsp.RevokedStatus)basic.Responses.Single().GetCertStatus();
            Assert.Equal(4, revoked.RevocationReason);
            // signing again with a null certificate replaces the earlier signature, and the
            // response then carries no certificates.
            resp.SetSignature(ec.key, null); // by key id alone, no certificate
            basic = (Org.BouncyCastle.Ocsp.BasicOcspResp)new Org.BouncyCastle.Ocsp.OcspResp(resp.EncodeByteArray()).GetResponseObject();
            Assert.True(basic.Verify(bcCert.GetPublicKey()));
            Assert.Empty(basic.GetCerts());

            // BouncyCastle builds the request with a SHA-256 imprint of Data and nonce 9; the
            // library's response has to echo both.
            var tsReq = new Org.BouncyCastle.Tsp.TimeStampRequestGenerator().Generate(Org.BouncyCastle.Tsp.TspAlgorithms.Sha256, SHA256.HashData(Data), Org.BouncyCastle.Math.BigInteger.ValueOf(9));
            var req3161 = new TimeStampReq();
            req3161.DecodeByteArray(tsReq.GetEncoded());
            var tsResp = new TimeStampResp();
            tsResp.setUATSInfo(new UATSInfo { status = 0, genTime = DateTime.UtcNow.ToString("yyyyMMddHHmmss") + "Z", serialNumber = "0a0b" }, req3161, ec.cert, ec.key);
            var bcResp = new Org.BouncyCastle.Tsp.TimeStampResponse(tsResp.EncodeByteArray());
            bcResp.Validate(tsReq); // status, imprint and nonce
            var token = new SignedCms();
            token.Decode(bcResp.TimeStampToken.GetEncoded());
            // the responder certificate comes from the extra store, and the true argument checks
            // the signature only.
            token.CheckSignature(new X509Certificate2Collection(ec.dotnet), true);
            // the library also verifies its own response against the signer certificate.
            Assert.True(tsResp.VerifySignature(ec.cert));
        }

        [Fact]
        public void Pfx_is_exported_verified_and_its_key_read_back()
        {
            var ec = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            // the key is encrypted as PKCS#8 under "secret" with AES-256-CBC, SHA-1 and 1000
            // iterations. It is a separate key from the Holder certificate's, so only storage and
            // recovery are checked.
            byte[] pk8 = ec.ExportEncryptedPkcs8PrivateKey("secret", new PbeParameters(PbeEncryptionAlgorithm.Aes256Cbc, HashAlgorithmName.SHA1, 1000));
            var cert = Ec("Holder");
            var pfx = new PfxContainer(Encoding.UTF8.GetBytes("secret"));
            pfx.AddCertificates(new[] { cert.dotnet.RawData });
            pfx.AddShroudedKey(pk8, new byte[] { 7, 7 });
            byte[] der = pfx.Export();
            // .NET has to accept the container's MAC under the same password.
            Assert.True(Pkcs12Info.Decode(der, out _).VerifyMac("secret"));

            var read = new PfxContainer(Encoding.UTF8.GetBytes("secret"));
            read.DecodeByteArray(der);
            Assert.True(read.Verify());
            Assert.Equal(cert.dotnet.RawData, read.GetCertificate(0).getData());
            var key = read.GetShroudedKey(0);
            // the local key id { 7, 7 } set on export must come back with the shrouded key.
            Assert.Equal(new byte[] { 7, 7 }, key.getId());
            var info = new PrivateKeyInfo();
            // LoadKeystorage decrypts the shrouded bag with the password, and re-encoding the
            // result must match .NET's plain PKCS#8 export byte for byte.
            info.DecodeByteArray(CSP.LoadKeystorage(key.getData(), Encoding.UTF8.GetBytes("secret")));
            Assert.Equal(ec.ExportPkcs8PrivateKey(), info.EncodeByteArray());
            var wrong = new PfxContainer(Encoding.UTF8.GetBytes("wrong"));
            wrong.DecodeByteArray(der);
            // the container decodes under a wrong password, but the MAC check fails and decrypting
            // the key throws.
            Assert.False(wrong.Verify());
            Assert.ThrowsAny<Exception>(() => CSP.LoadKeystorage(key.getData(), Encoding.UTF8.GetBytes("wrong")));
        }

        [Fact]
        public void Dstu7624_modes_match_the_standard_and_bouncycastle()
        {
            // the CFB mode's own validate check has to pass.
            Assert.True(Dstu7624ModeCFB.validate());

            byte[] key = Enumerable.Range(0, 32).Select(i => (byte)i).ToArray();
            byte[] iv = Enumerable.Range(32, 32).Select(i => (byte)i).ToArray();
            var ofb = new Dstu7624ModeOFB(256, 256);
            ofb.init(key, true, iv);
            byte[] encrypted = ofb.doFinal(Data);
            // the BouncyCastle reference uses a 256-bit block with 256-bit OFB feedback, like the
            // library's mode.
            var bc = new Org.BouncyCastle.Crypto.BufferedBlockCipher(new Org.BouncyCastle.Crypto.Modes.OfbBlockCipher(new Dstu7624Engine(256), 256));
            bc.Init(true, new ParametersWithIV(new KeyParameter(key), iv));
            // BufferedBlockCipher takes whole 32-byte blocks here, so the 43 bytes are padded to
            // 64. OFB is a stream mode, so the first 43 output bytes are comparable.
            byte[] padded = new byte[64];
            Data.CopyTo(padded, 0);
            Assert.Equal(bc.DoFinal(padded).Take(Data.Length).ToArray(), encrypted);
            // OFB decryption re-inits with false and the same IV and must return Data.
            ofb.init(key, false, iv);
            Assert.Equal(Data, ofb.doFinal(encrypted));

            var cmac = new Dstu7624CMAC(128, 128);
            cmac.init(key.Take(16).ToArray());
            var bcMac = new Org.BouncyCastle.Crypto.Macs.Dstu7624Mac(128, 128);
            bcMac.Init(new KeyParameter(key.Take(16).ToArray()));
            // 32 bytes, two 16-byte blocks for the 128-bit MAC.
            byte[] block = Data.Take(32).ToArray();
            bcMac.BlockUpdate(block, 0, block.Length);
            byte[] expected = new byte[16];
            bcMac.DoFinal(expected, 0);
            Assert.Equal(expected, cmac.Eval(block));
            // a second Eval without a new init throws, so the MAC has to be re-initialised for
            // each message.
            Assert.Throws<CryptoLibException>(() => cmac.Eval(block));

            // cloning keeps Encrypt from changing the shared static CFB instance.
            var cypher = Dstu7624G256.CFB.Clone() as Dstu7624G256;
            byte[] sealedData = cypher.Encrypt(Data, key);
            Assert.Equal(Data, cypher.Decrypt(sealedData, key));
            // this combination of constructor arguments is rejected with CryptoLibException.
            Assert.Throws<CryptoLibException>(() => new Dstu7624ModeCFB(128, 128, 16));
        }

        [Fact]
        public void Gost28147_encrypts_decrypts_and_wraps_keys()
        {
            byte[] key = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();
            // Encrypt fills the clone's iv with 8 bytes, and cloning keeps that out of the shared
            // CFB object.
            var cfb = (Gost28147Cypher)Gost28147Cypher.CFB.Clone();
            byte[] encrypted = cfb.Encrypt(Data, key);
            Assert.Equal(8, cfb.iv.value.Length);
            Assert.NotEqual(Data, encrypted);
            var read = (Gost28147Cypher)Gost28147Cypher.CFB.Clone();
            // the second cypher gets the IV only through the encoded parameters, so decryption
            // proves the IV travels with the encoding.
            read.DecodeByteArray(cfb.EncodeByteArray());
            Assert.Equal(Data, read.Decrypt(encrypted, key));

            var ecb = new Gost28147SimpleReplace(Gost28147.DefaultDke, key, true);
            // 16 bytes, two 8-byte GOST 28147 blocks, as ECB needs whole blocks.
            byte[] blocks = Data.Take(16).ToArray();
            byte[] replaced = ecb.ProcessECB(blocks);
            Assert.Equal(blocks, new Gost28147SimpleReplace(Gost28147.DefaultDke, key, false).ProcessECB(replaced));

            byte[] cek = Enumerable.Range(100, 32).Select(i => (byte)i).ToArray();
            var wrapper = new Gost28147Wrapper();
            byte[] wrapped = wrapper.Encrypt(cek, key);
            // the 32-byte content key wraps to 44 bytes, 12 more than its own length.
            Assert.Equal(44, wrapped.Length);
            Assert.Equal(cek, wrapper.Decrypt(wrapped, key));
            // a flipped bit inside the wrapped key must be caught when unwrapping and must not
            // yield a wrong key.
            wrapped[10] ^= 1;
            Assert.Throws<CryptoLibException>(() => wrapper.Decrypt(wrapped, key));
        }
    }
}
