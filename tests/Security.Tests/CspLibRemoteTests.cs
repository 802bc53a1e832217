/*
 * Drives RemoteContext through its request-and-answer cycle. A Request call queues work and
 * returns an id, GetRequest gives the pending queue as DER, and Answer plays the remote signer
 * over it. LoadResponse takes the answers, and Get calls collect the finished CAdES, OCSP request
 * or envelope by id. Results are checked with the library's own verifiers and, for CAdES, with
 * .NET's SignedCms. The tests also show that results cannot be collected before an answer, that
 * decrypted data is taken once, and that a refusal status reaches the exception's HResult.
 */
using System;
using System.Linq;
using System.Formats.Asn1;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using CSPLibNET;
using CSPLibNET.quicklib2.asn.dsig;
using CSPLibNET.quicklib2.asn.remote;
using Xunit;

namespace Security.Tests
{
    // 018 CSPLibNET: RemoteContext makes requests for a remote signer; the test plays the signer with the
    // library's own keys, and the answers loaded back give CAdES signatures, an OCSP request and envelopes.
    public class CspLibRemoteTests
    {
        static readonly byte[] Data = Encoding.ASCII.GetBytes("remote data");

        // the remote signer: a signature of each hash, the key wrapped or unwrapped for each key exchange
        static byte[] Answer(byte[] requests, CSPLibNET.PrivateKeyInfo key)
        {
            // The requests form one SEQUENCE. Elements with a universal tag are SignatureRequests
            // and context-tagged ones are KeyExchangeRequests.
            var reader = new AsnReader(requests, AsnEncodingRules.DER).ReadSequence();
            var writer = new AsnWriter(AsnEncodingRules.DER);
            using (writer.PushSequence())
                while (reader.HasData)
                {
                    bool exchange = reader.PeekTag().TagClass == TagClass.ContextSpecific;
                    byte[] element = reader.ReadEncodedValue().ToArray();
                    byte[] id, value;
                    if (!exchange)
                    {
                        var s = new SignatureRequest();
                        s.DecodeByteArray(element);
                        id = s.id.value;
                        value = key.EvalHashSign(s.hash.value, s.signerAlg);
                    }
                    else
                    {
                        var x = new KeyExchangeRequest();
                        x.DecodeByteArray(element);
                        id = x.id.value;
                        // Encrypt or decrypt is read straight from the DER: inside the [1]
                        // sequence the octet-string id comes first, then this boolean.
                        var fields = new AsnReader(element, AsnEncodingRules.DER).ReadSequence(new Asn1Tag(TagClass.ContextSpecific, 1));
                        fields.ReadOctetString();
                        bool encryption = fields.ReadBoolean();
                        var kx = (CSPLibNET.Interface.KeyExchanger)x.exchanger.getObjectAnyway();
                        kx.ValidateParameters(key.getAlgObject());
                        value = encryption ? key.EncryptKeyAgree(kx, x.key.value, x.publicKey.value, x.ukm.value)
                            : key.DecryptKeyAgree(kx, x.key.value, x.publicKey.value, x.ukm.value);
                    }
                    // Each answer is SEQUENCE { id, status 0, value }, the same shape the refusal
                    // test builds with a non-zero status.
                    using (writer.PushSequence())
                    {
                        writer.WriteOctetString(id);
                        writer.WriteInteger(0);
                        writer.WriteOctetString(value);
                    }
                }
            return writer.Encode();
        }

        [Fact]
        public void Remote_cades_signature_is_answered_loaded_and_verified()
        {
            var ec = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            var req = new CertificateRequest("CN=Remote, C=UA", ec, HashAlgorithmName.SHA256);
            req.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(req.PublicKey, false));
            var dotnet = req.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
            var ctx = new RemoteContext(dotnet.RawData);
            // The private key is paired with the public key info from the context's certificate.
            var key = new CSPLibNET.PrivateKeyInfo(ec.ExportECPrivateKey(), ctx.GetCertificate().pkinfo);

            var info = new UACADESInfo { signingTime = "260506070809Z", sigPolicy = "1.2.804.2.1.1.1.2.1", spURI = "http://policy.test/" };
            // RequestCADES also fills the signer fields of info, which are checked at the end.
            byte[] id = ctx.RequestCADES(Data, info);
            Assert.Throws<CryptoLibException>(() => ctx.GetCADES(id)); // not answered yet
            ctx.LoadResponse(Answer(ctx.GetRequest(), key));
            byte[] der = ctx.GetCADES(id).EncodeByteArray();

            var read = new ObjectToken();
            read.DecodeByteArray(der);
            // The signature is checked twice: by the library, and by .NET with verifySignatureOnly
            // true, so no chain is built.
            Assert.True(((CMSSignedData)read.getObject()).VerifySignature(null));
            var cms = new SignedCms();
            cms.Decode(der);
            cms.CheckSignature(new X509Certificate2Collection(dotnet), true);
            Assert.Equal(Data, cms.ContentInfo.Content);
            var signedAttrs = cms.SignerInfos[0].SignedAttributes.Cast<CryptographicAttributeObject>().ToArray();
            // The UTCTime text "260506070809Z" must come back from .NET as 2026-05-06 07:08:09.
            Assert.Equal(new DateTime(2026, 5, 6, 7, 8, 9), ((Pkcs9SigningTime)signedAttrs.Single(a => a.Oid.Value == "1.2.840.113549.1.9.5").Values[0]).SigningTime);
            // Setting sigPolicy must add a signed attribute with this OID.
            Assert.Contains(signedAttrs, a => a.Oid.Value == "1.2.840.113549.1.9.16.2.15");
            Assert.Equal(dotnet.RawData, info.signerCert);
            Assert.Equal(Codec.toHexString(ctx.GetCertificate().serialNumber.value), info.signerSerialNumber);
            Assert.Equal(new byte[] { 0x30, 0 }, ctx.GetRequest()); // answered requests are not asked again
        }

        [Fact]
        public void Remote_dstu_key_signs_cosigns_an_ocsp_request_and_envelopes()
        {
            var signer = CspLibCryptoTests.Dstu("Remote");
            var recipient = CspLibCryptoTests.Dstu("Recipient");
            var ctx = new RemoteContext(signer.cert.EncodeByteArray());

            byte[] first = ctx.RequestCADES(Data, new UACADESInfo());
            ctx.LoadResponse(Answer(ctx.GetRequest(), signer.key));
            var cades = ctx.GetCADES(first);
            // The finished CAdES is given back to get a second signature, so after the next answer
            // it holds two signer infos.
            byte[] second = ctx.RequestCADESAddSignature(cades, new UACADESInfo());
            ctx.LoadResponse(Answer(ctx.GetRequest(), signer.key));
            var read = new ObjectToken();
            read.DecodeByteArray(ctx.GetCADES(second).EncodeByteArray());
            var sd = (CMSSignedData)read.getObject();
            Assert.Equal(2, sd.signerInfos.count());
            Assert.True(sd.VerifySignature(null));

            byte[] ocspId = ctx.RequestOCSPRequest(new[] { recipient.cert.EncodeByteArray() });
            ctx.LoadResponse(Answer(ctx.GetRequest(), signer.key));
            var ocsp = new OCSPRequest();
            ocsp.DecodeByteArray(ctx.GetOCSPRequest(ocspId));
            Assert.True(ocsp.VerifySignature(signer.cert));
            // The OCSP request names the recipient's certificate, printed in the library's
            // reversed serial hex.
            Assert.Equal(Codec.toHexString(recipient.cert.serialNumber.value), ocsp.getUAOCSPRequestInfo().certID);

            byte[] encId = ctx.RequestEncrypted(Data, new[] { recipient.cert.EncodeByteArray() }, null, 0, 2);
            ctx.LoadResponse(Answer(ctx.GetRequest(), signer.key));
            byte[] envelope = ctx.GetEncrypted(encId);
            var token = new ObjectToken();
            token.DecodeByteArray(envelope);
            // The recipient opens the envelope locally with its own key, without RemoteContext.
            Assert.Equal(Data, CMSEnvelopedData.DecryptData(token, null, recipient.key, recipient.cert, null).getBytes());

            var recipientCtx = new RemoteContext(recipient.cert.EncodeByteArray());
            byte[] decId = recipientCtx.RequestDecrypted(envelope, null, null);
            recipientCtx.LoadResponse(Answer(recipientCtx.GetRequest(), recipient.key));
            Assert.Equal(Data, recipientCtx.GetDecrypted(decId));
            Assert.Throws<CryptoLibException>(() => recipientCtx.GetDecrypted(decId)); // taken once
            // A context whose certificate is not a recipient of the envelope refuses to queue the
            // decryption.
            Assert.Throws<CryptoLibException>(() => new RemoteContext(signer.cert.EncodeByteArray()).RequestDecrypted(envelope, null, null));
        }

        [Fact]
        public void Refused_request_keeps_its_status()
        {
            var signer = CspLibCryptoTests.Dstu("Refused");
            var ctx = new RemoteContext(signer.cert.EncodeByteArray());
            byte[] id = ctx.RequestCADES(Data, new UACADESInfo());
            var writer = new AsnWriter(AsnEncodingRules.DER);
            using (writer.PushSequence())
            using (writer.PushSequence())
            {
                writer.WriteOctetString(id);
                // A non-zero status with an empty value is a refusal. GetCADES throws with that
                // status as HResult, and asking for the result as another kind also throws.
                writer.WriteInteger(2042);
                writer.WriteOctetString(Array.Empty<byte>());
            }
            ctx.LoadResponse(writer.Encode());
            Assert.Equal(2042, Assert.Throws<CryptoLibException>(() => ctx.GetCADES(id)).HResult);
            Assert.Throws<CryptoLibException>(() => ctx.GetEncrypted(id));
        }
    }
}
