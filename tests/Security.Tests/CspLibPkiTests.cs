/*
 * Checks the library's PKI structures against certificates, requests, OCSP messages and time-stamp
 * messages made by .NET and BouncyCastle. Each input is decoded and, in most tests, encoded again
 * to identical bytes. It is then turned into one of the library's UA…Info objects, whose fields
 * are compared with what the generators put in. In the other direction, objects the library builds
 * are parsed and verified by .NET or BouncyCastle. One shared P-256 key signs every certificate
 * and message, and DotNetCertificate makes the self-signed certificate most tests start from.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using CSPLibNET;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Xunit;
using BcBigInteger = Org.BouncyCastle.Math.BigInteger;
using BcX509 = Org.BouncyCastle.X509;

namespace Security.Tests
{
    // 018 CSPLibNET: certificates, requests, OCSP and TSP messages made by .NET and BouncyCastle are
    // read into the library's structures and DTOs, written back, and printed as JSON.
    public class CspLibPkiTests
    {
        /// <summary>
        /// The one key for all tests. BouncyCastle signers get its private half through
        /// DotNetUtilities, and the import test exports it as EC private key bytes.
        /// </summary>
        internal static readonly ECDsa Key = ECDsa.Create(ECCurve.NamedCurves.nistP256);

        /// <summary>
        /// Builds a self-signed certificate carrying one of each extension the info tests read.
        /// These are critical key usage, an SKI, an AKI made from that same SKI, CA basic
        /// constraints with path length 0, an e-mail SAN, a critical EKU with the given OID, a CRL
        /// distribution point, and AIA with OCSP and CA-issuer URIs. The validity dates are fixed
        /// so tests can assert exact times.
        /// </summary>
        internal static X509Certificate2 DotNetCertificate(string subject = "CN=Petro Ivanenko, O=Test LLC, C=UA, L=Kyiv, SERIALNUMBER=TINUA-1234567890", string eku = "1.2.3.4.5")
        {
            var req = new CertificateRequest(subject, Key, HashAlgorithmName.SHA256);
            req.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.NonRepudiation, true));
            var ski = new X509SubjectKeyIdentifierExtension(req.PublicKey, false);
            req.CertificateExtensions.Add(ski);
            req.CertificateExtensions.Add(X509AuthorityKeyIdentifierExtension.CreateFromSubjectKeyIdentifier(ski));
            req.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            var san = new SubjectAlternativeNameBuilder();
            san.AddEmailAddress("petro@test.ua");
            req.CertificateExtensions.Add(san.Build());
            req.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid(eku) }, true));
            req.CertificateExtensions.Add(CertificateRevocationListBuilder.BuildCrlDistributionPointExtension(new[] { "http://ca.test/full.crl" }));
            req.CertificateExtensions.Add(new X509AuthorityInformationAccessExtension(new[] { "http://ca.test/ocsp" }, new[] { "http://ca.test/ca.cer" }));
            return req.CreateSelfSigned(new DateTimeOffset(2026, 1, 2, 3, 4, 5, TimeSpan.Zero), new DateTimeOffset(2028, 1, 2, 3, 4, 5, TimeSpan.Zero));
        }

        /// <summary>
        /// Parses the same bytes with BouncyCastle, so serials and signature checks come from a
        /// second parser.
        /// </summary>
        static BcX509.X509Certificate Bc(X509Certificate2 cert) => new BcX509.X509CertificateParser().ReadCertificate(cert.RawData);

        // the library writes serial numbers little-endian in hex
        static string LibHex(BcBigInteger serial) => Convert.ToHexString(Utils.reverse(serial.ToByteArrayUnsigned())).ToLowerInvariant();

        [Fact]
        public void Certificate_is_read_into_UACertificateInfo_with_its_extensions_and_written_back()
        {
            var dotnet = DotNetCertificate();
            var cert = new Certificate();
            cert.DecodeByteArray(dotnet.RawData);
            // The decoded certificate encodes again byte for byte, so the signature over its TBS
            // part still holds.
            Assert.Equal(dotnet.RawData, cert.EncodeByteArray());

            var ci = cert.toUACertificateInfo();
            Assert.Equal(LibHex(Bc(dotnet).SerialNumber), ci.serialNumber);
            Assert.Equal("Petro Ivanenko", ci.subject.commonName);
            Assert.Equal("Test LLC", ci.subject.organizationName);
            Assert.Equal("Kyiv", ci.subject.locality);
            Assert.Equal("TINUA-1234567890", ci.subject.serialNumber);
            // DRFO is the digits after the TINUA- prefix of the SERIALNUMBER attribute.
            Assert.Equal("1234567890", ci.subject.DRFO);
            Assert.Equal("petro@test.ua", ci.subject.email);
            // validAfter keeps the UTCTime text as stored. validBeforeLocal is a local DateTime,
            // hence ToUniversalTime before comparing.
            Assert.Equal("260102030405Z", ci.validAfter);
            Assert.Equal(new DateTime(2028, 1, 2, 3, 4, 5, DateTimeKind.Utc), ci.validBeforeLocal.Value.ToUniversalTime());
            // 0xC0 is digitalSignature and nonRepudiation, the top two bits of the first KeyUsage
            // byte.
            Assert.Equal(0xC0, ci.keyUsage);
            Assert.True(ci.basicConstraints);
            Assert.Equal(new[] { "1.2.3.4.5" }, ci.extKeyUsageExt);
            Assert.Equal("http://ca.test/full.crl", ci.crlDistributionPoints);
            Assert.Equal("http://ca.test/ocsp", ci.accessOCSP);
            Assert.Equal("http://ca.test/ca.cer", ci.accessCaIssuers);
            // The AKI was built from the SKI, so both identifiers must match.
            Assert.Equal(ci.subjectKeyIdentifier, ci.authorityKeyIdentifier);
            Assert.Equal(CSP.AlgEcdsa, ci.pkAlg);
            // ToString is JSON, and validBeforeSys prints as round-trip UTC text.
            Assert.Contains("\"validBeforeSys\":\"2028-01-02T03:04:05.0000000Z\"", ci.ToString());
            // the library checks the self-signature with its ECDSA verifier
            Assert.True(cert.VerifySignature(cert));
        }

        [Fact]
        public void UACertificateInfo_is_imported_into_a_certificate_that_dotnet_reads()
        {
            var source = new Certificate();
            source.DecodeByteArray(DotNetCertificate().RawData);
            var ci = source.toUACertificateInfo();

            var cert = new Certificate();
            // Import fills a fresh certificate from the info and the source's public key.
            // SetSignature signs it with the key the source was made from, so the result is again
            // self-signed.
            cert.Import(ci, source.pkinfo);
            cert.SetSignature(new PrivateKeyInfo(Key.ExportECPrivateKey(), source.pkinfo));
            var back = new X509Certificate2(cert.EncodeByteArray());
            // Verify throws on a bad signature, so no Assert is needed here.
            Bc(back).Verify(Bc(back).GetPublicKey());
            // The library keeps the serial reversed. Reversing it back and reading it as positive
            // gives the serial BouncyCastle sees.
            Assert.Equal(new BcBigInteger(1, Utils.reverse(source.serialNumber.value)), Bc(back).SerialNumber);
            Assert.Contains("CN=Petro Ivanenko", back.Subject);
            Assert.Equal(back.Subject, back.Issuer);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc), back.NotBefore.ToUniversalTime());
            Assert.Equal(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.NonRepudiation,
                back.Extensions.OfType<X509KeyUsageExtension>().Single().KeyUsages);
            // The SKI written by Import equals the library's key id of the public key.
            Assert.Equal(Convert.ToHexString(source.pkinfo.getKeyId()), back.Extensions.OfType<X509SubjectKeyIdentifierExtension>().Single().SubjectKeyIdentifier);
            Assert.Equal(ci.subject.commonName, cert.toUACertificateInfo().subject.commonName);
        }

        [Fact]
        public void Distribution_points_are_written_as_uri_names()
        {
            var ext = new CRLDistributionPointsExt();
            // The separator is a parameter on both sides: ';' splits the input and '|' joins the
            // output.
            ext.setFullNames("http://a.test/1.crl;http://b.test/2.crl", ";");
            var back = new CRLDistributionPointsExt();
            back.DecodeByteArray(ext.EncodeByteArray());
            Assert.Equal("http://a.test/1.crl|http://b.test/2.crl", back.getFullNames("|"));
            // get(1) exists, so the two URIs become separate points, each with a uRI full name.
            Assert.Equal(GeneralName.uRI, ((GeneralName)back.get(1).fullName.at(0)).gettype());
        }

        [Fact]
        public void Certification_request_is_read_into_UARequestInfo()
        {
            var req = new CertificateRequest("CN=Ivan, SERIALNUMBER=TINUA-1234567890, C=UA, L=Kyiv", Key, HashAlgorithmName.SHA256);
            req.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature, true));
            req.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.2.3.4.5") }, false));
            var csr = req.CreateSigningRequest();
            var p10 = new PKCS10();
            p10.DecodeByteArray(csr);
            Assert.Equal(csr, p10.EncodeByteArray());

            var ri = p10.toUARequestInfo();
            Assert.Equal("Ivan", ri.subject.commonName);
            Assert.Equal("1234567890", ri.subject.DRFO);
            Assert.Equal("Kyiv", ri.subject.locality);
            // 0x80 is digitalSignature alone, the top bit of the first KeyUsage byte.
            Assert.Equal(0x80, ri.keyUsage);
            Assert.Equal(new[] { "1.2.3.4.5" }, ri.extKeyUsageExt);
            Assert.Equal(CSP.AlgEcdsa, ri.pkAlg);
            // getBytes yields the bare public key bits, the same bytes .NET exposes as
            // EncodedKeyValue.
            Assert.Equal(CertificateRequest.LoadSigningRequest(csr, HashAlgorithmName.SHA256).PublicKey.EncodedKeyValue.RawData, p10.pkinfo.getBytes());
        }

        [Fact]
        public void Ocsp_request_of_bouncycastle_is_read_and_one_made_here_is_read_by_bouncycastle()
        {
            var ca = Bc(DotNetCertificate());
            // The certificate ID hashes the self-signed certificate's own name and key with SHA-1,
            // and those hashes are checked below.
            var id = new CertificateID(CertificateID.DigestSha1, ca, ca.SerialNumber);
            var gen = new OcspReqGenerator();
            gen.AddRequest(id);
            var bcReq = gen.Generate();
            var req = new OCSPRequest();
            req.DecodeByteArray(bcReq.GetEncoded());
            Assert.Equal(bcReq.GetEncoded(), req.EncodeByteArray());
            var info = req.getUAOCSPRequestInfo();
            // A request generated without a requestor signature reads as unsigned.
            Assert.False(info.signed);
            Assert.Equal(Convert.ToHexString(id.GetIssuerKeyHash()).ToLowerInvariant(), info.issuerKeyHash);
            Assert.Equal(Convert.ToHexString(id.GetIssuerNameHash()).ToLowerInvariant(), info.issuerNameHash);
            Assert.Equal(LibHex(ca.SerialNumber), info.certID);

            var cert = new Certificate();
            cert.DecodeByteArray(DotNetCertificate().RawData);
            var made = new OCSPRequest();
            // Import builds a request for the given certificate, which BouncyCastle must parse.
            // The assertions below show it uses the hash algorithm OID asserted there, not SHA-1,
            // and adds a 20-byte nonce.
            made.Import(cert);
            var parsed = new OcspReq(made.EncodeByteArray());
            var one = parsed.GetRequestList().Single().GetCertID();
            Assert.Equal(new BcBigInteger(1, Utils.reverse(cert.serialNumber.value)), one.SerialNumber);
            Assert.Equal("1.2.804.2.1.1.1.1.2.1", one.HashAlgOid);
            Assert.Equal(20, ((Org.BouncyCastle.Asn1.Asn1OctetString)parsed.RequestExtensions.GetExtension(Org.BouncyCastle.Asn1.Ocsp.OcspObjectIdentifiers.PkixOcspNonce).Value).GetOctets().Length);
        }

        [Fact]
        public void Ocsp_response_of_bouncycastle_gives_each_status_and_its_signature_verifies()
        {
            var dotnet = DotNetCertificate("CN=OCSP, C=UA");
            var ca = Bc(dotnet);
            var id = new CertificateID(CertificateID.DigestSha1, ca, ca.SerialNumber);
            var now = new DateTime(2026, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            var gen = new BasicOcspRespGenerator(new RespID(ca.SubjectDN));
            // Two single responses for the same ID: Good, valid for one day, and revoked one day
            // earlier with reason 1. The basic response is signed with SHA256withECDSA and carries
            // the CA certificate, and VerifySignature is then called with null.
            gen.AddResponse(id, CertificateStatus.Good, now, now.AddDays(1), null);
            gen.AddResponse(id, new RevokedStatus(now.AddDays(-1), 1), now, null, null);
            var basic = gen.Generate(new Org.BouncyCastle.Crypto.Operators.Asn1SignatureFactory("SHA256WITHECDSA", DotNetUtilities.GetKeyPair(Key).Private), new[] { ca }, now);
            var resp = new OCSPRespGenerator().Generate(OcspRespStatus.Successful, basic);

            var ocsp = new OCSPResponse();
            ocsp.DecodeByteArray(resp.GetEncoded());
            var infos = ocsp.getUAOCSPResponseInfos();
            Assert.Equal("OCSP", infos.basicInfo.signerSubject.commonName);
            Assert.Equal("20260506070809Z", infos.basicInfo.producedAt);
            Assert.Equal(2, infos.certInfos.Length);
            // Statuses follow response order: 0 for good, 1 for revoked.
            Assert.Equal(0, infos.certInfos[0].certStatus);
            Assert.Equal(1, infos.certInfos[1].certStatus);
            Assert.Equal(1, infos.certInfos[1].crlReason);
            // revocationDate is producedAt minus one day, in GeneralizedTime text.
            Assert.Equal("20260505070809Z", infos.certInfos[1].revocationDate);
            Assert.Equal(LibHex(ca.SerialNumber), infos.certInfos[0].certID);
            Assert.True(ocsp.VerifySignature(null));

            var tampered = resp.GetEncoded();
            // The fourth character of the first match is the '6' in 2026. XOR 1 makes it '7', so
            // the DER stays parseable while the signed data changes.
            tampered[IndexOf(tampered, System.Text.Encoding.ASCII.GetBytes("20260506070809Z")) + 3] ^= 1; // producedAt, signed
            var bad = new OCSPResponse();
            bad.DecodeByteArray(tampered);
            Assert.False(bad.VerifySignature(null));
        }

        /// <summary>
        /// Finds the first occurrence of part by a linear scan. It returns -1 when there is none;
        /// an empty part matches at 0.
        /// </summary>
        static int IndexOf(byte[] data, byte[] part)
        {
            for (int i = 0; i + part.Length <= data.Length; i++)
                if (data.AsSpan(i, part.Length).SequenceEqual(part))
                    return i;
            return -1;
        }

        [Fact]
        public void Time_stamp_request_and_response_of_bouncycastle_are_read()
        {
            // The certificate's EKU is set to the given OID, which DotNetCertificate marks
            // critical.
            var tsa = Bc(DotNetCertificate("CN=TSA, C=UA", "1.3.6.1.5.5.7.3.8"));
            var hash = SHA256.HashData(new byte[] { 1, 2, 3 });
            var reqGen = new TimeStampRequestGenerator();
            // SetCertReq asks for the TSA certificate in the response, which is why includedCert
            // is filled below.
            reqGen.SetCertReq(true);
            // Nonce 77 encodes as a one-byte INTEGER, hence ui.nonce equals { 77 }.
            var bcReq = reqGen.Generate(TspAlgorithms.Sha256, hash, BcBigInteger.ValueOf(77));
            var req = new TimeStampReq();
            req.DecodeByteArray(bcReq.GetEncoded());
            Assert.Equal(bcReq.GetEncoded(), req.EncodeByteArray());

            var tokenGen = new TimeStampTokenGenerator(DotNetUtilities.GetKeyPair(Key).Private, tsa, TspAlgorithms.Sha256, "1.2.3.4");
            tokenGen.SetCertificates(Org.BouncyCastle.Utilities.Collections.CollectionUtilities.CreateStore(new[] { tsa }));
            var genTime = new DateTime(2026, 7, 8, 9, 10, 11, DateTimeKind.Utc);
            var bcResp = new TimeStampResponseGenerator(tokenGen, TspAlgorithms.Allowed).Generate(bcReq, BcBigInteger.ValueOf(5), genTime);

            var resp = new TimeStampResp();
            resp.DecodeByteArray(bcResp.GetEncoded());
            var ui = resp.getUATSInfo();
            Assert.Equal(0, ui.status);
            Assert.Equal(hash, ui.hash);
            // Serial 5 is a single byte, so the reversed hex is still "05".
            Assert.Equal("05", ui.serialNumber);
            Assert.Equal("20260708091011Z", ui.genTime);
            Assert.Equal(new byte[] { 77 }, ui.nonce);
            Assert.Equal(tsa.GetEncoded(), ui.includedCert);
            Assert.Equal(LibHex(tsa.SerialNumber), ui.signerSerialNumber);
            Assert.True(resp.VerifySignature(null));
        }

        [Fact]
        public void Json_nests_printables_leaves_out_nulls_and_escapes()
        {
            // The keyId contains a double quote to test escaping. Only these members are set, so
            // every other member must be left out of the JSON.
            var info = new UAExchangeInfo
            {
                originator = UACertReference.byKeyId("0a\"1"),
                recipient = UACertReference.bySN("05", new UASubjectInfo { commonName = "Мирон" }),
            };
            string json = JsonPrinter.Print(info);
            using var doc = System.Text.Json.JsonDocument.Parse(json);
            Assert.Equal("0a\"1", doc.RootElement.GetProperty("originator").GetProperty("keyId").GetString());
            // A null member is omitted, not printed as null.
            Assert.False(doc.RootElement.GetProperty("originator").TryGetProperty("serialNumber", out _));
            // The subject info given to bySN prints as a nested issuerName object.
            Assert.Equal("Мирон", doc.RootElement.GetProperty("recipient").GetProperty("issuerName").GetProperty("commonName").GetString());
        }

        [Fact]
        public void Asn1_times_become_utc_dates()
        {
            // Two-digit years up to 49 map to 20xx and 50 or above to 19xx. "5001010000Z" has no
            // seconds and still parses.
            Assert.Equal(new DateTime(2049, 12, 31, 23, 59, 58, DateTimeKind.Utc), CSP.StringToDate("491231235958Z"));
            Assert.Equal(new DateTime(1950, 1, 1, 0, 0, 0, DateTimeKind.Utc), CSP.StringToDate("5001010000Z"));
            // The +0200 offset is subtracted: 05:06:07 local becomes 03:06:07 UTC.
            Assert.Equal(new DateTime(2026, 3, 4, 3, 6, 7, DateTimeKind.Utc), CSP.StringToDate("20260304050607+0200"));
            // The fraction .250 does not appear in the expected value, which has no milliseconds.
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Utc), CSP.StringToDate("20260304050607.250Z"));
            // A null string gives null, not an exception.
            Assert.Null(CSP.StringToDate(null));
        }
    }
}
