/*
 * Tests the PelleNia wrapper types on certificates built during the test. Certificate makes a
 * self-signed ECDSA certificate on the nistP256 curve with a chosen subject and key usage, and the
 * tests read it back through CLibrary.CertificateFromBin and CCertificate. Other tests cover the
 * error codes that AMCryptoException carries for bad input, the set and reset cycle of CTimeStamp,
 * licence checks, sessions with no peer, and key and hash handling through CKeyCarriers and
 * CHashIterator.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using PelleNia;
using Xunit;

namespace Security.Tests
{
    // 025: the PelleNia wrapper on the stand-in of the AMCryptoLite engine (stubs/AMCryptoLite).
    public class PelleNiaTests
    {
        static byte[] Certificate(string subject, X509KeyUsageFlags usage)
        {
            using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            var request = new CertificateRequest(subject, key, HashAlgorithmName.SHA256);
            // With None, no KeyUsage extension is added at all, which is the case the theory maps
            // to UsageUnknown; any other value is added as a critical extension.
            if (usage != X509KeyUsageFlags.None)
                request.CertificateExtensions.Add(new X509KeyUsageExtension(usage, true));
            // Only the DER bytes leave this method, and RawData holds no private key.
            return request.CreateSelfSigned(new DateTimeOffset(2026, 1, 1, 0, 0, 0, TimeSpan.Zero), new DateTimeOffset(2027, 1, 1, 0, 0, 0, TimeSpan.Zero)).RawData;
        }

        [Fact]
        public void Version_is_the_assembly_version()
        {
            Assert.Equal(typeof(CLibrary).Assembly.GetName().Version.ToString(), CLibrary.GetVersion());
        }

        [Fact]
        public void Certificate_from_bytes_gives_its_subject()
        {
            using var library = new CLibrary();
            using var certificate = library.CertificateFromBin(Certificate("CN=Тест Тестович, O=Example Labs, OU=Каса, L=Київ, C=UA, SERIALNUMBER=1234567890", X509KeyUsageFlags.DigitalSignature));

            // The discards skip subject fields the test does not check; positions follow
            // GetSubjectInfo's out parameters, so commonName is the first of fifteen and
            // specialCode the fourteenth.
            certificate.GetSubjectInfo(out string commonName, out string country, out _, out string locality, out string orgName, out string orgUnitName,
                out _, out _, out _, out _, out _, out _, out _, out string specialCode, out _);
            // specialCode is expected to hold the SERIALNUMBER value of the subject.
            Assert.Equal(new[] { "Тест Тестович", "UA", "Київ", "Example Labs", "Каса", "1234567890" }, new[] { commonName, country, locality, orgName, orgUnitName, specialCode });
            // The certificate is self-signed, so its subject and issuer match.
            Assert.Equal(certificate.GetSubject(), certificate.GetIssuer());
        }

        /// <summary>
        /// Expected mapping: signing flags give UsageSignature, KeyEncipherment alone gives
        /// UsageEncription, KeyEncipherment with DigitalSignature gives UsageAutentification, and
        /// certificate or CRL signing also gives UsageSignature.
        /// </summary>
        [Theory]
        [InlineData(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.NonRepudiation, UsageTypes.UsageSignature)]
        [InlineData(X509KeyUsageFlags.KeyEncipherment, UsageTypes.UsageEncription)]
        [InlineData(X509KeyUsageFlags.KeyEncipherment | X509KeyUsageFlags.DigitalSignature, UsageTypes.UsageAutentification)]
        [InlineData(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, UsageTypes.UsageSignature)]
        [InlineData(X509KeyUsageFlags.None, UsageTypes.UsageUnknown)]
        public void Usage_follows_the_key_usage_of_the_certificate(X509KeyUsageFlags usage, UsageTypes expected)
        {
            using var certificate = new CLibrary().CertificateFromBin(Certificate("CN=Usage", usage));

            Assert.Equal(expected, certificate.GetUsage());
        }

        [Fact]
        public void Bytes_that_are_no_certificate_are_refused_and_an_empty_certificate_has_no_usage()
        {
            // Five bytes that are no certificate must be refused with WrongContent, not returned
            // as a certificate.
            var error = Assert.Throws<AMCryptoException>(() => new CLibrary().CertificateFromBin(new byte[] { 0x30, 0x03, 0x02, 0x01, 0x01 }));

            Assert.Equal(AMCryptoErrorCode.WrongContent, error.Code);
            Assert.Equal("Wrong content", error.Message);
            Assert.Throws<ArgumentNullException>(() => new CLibrary().CertificateFromBin(null));
            // A CCertificate made without any bytes reports UsageUnknown instead of throwing.
            Assert.Equal(UsageTypes.UsageUnknown, new CCertificate().GetUsage());
        }

        [Fact]
        public void Time_stamp_is_available_once_set_until_reset()
        {
            using var stamp = new CTimeStamp();
            Assert.False(stamp.IsStampAvailable());

            // Setting any time makes the stamp available, and Reset makes it unavailable again.
            stamp.SetStampTime(new DateTime(2026, 12, 10, 12, 0, 0));
            Assert.True(stamp.IsStampAvailable());
            stamp.Reset();
            Assert.False(stamp.IsStampAvailable());
        }

        [Fact]
        public void Licence_is_refused()
        {
            byte[] licence = { 0x4C, 0x49, 0x43, 0x01, 0x02, 0x03 };

            // These bytes fail the CRC check, yet GetLicenceType and GetLicenceTime on the same
            // bytes do not throw; they give 0 and default(DateTime).
            Assert.Equal(AMCryptoErrorCode.WrongContent, Assert.Throws<AMCryptoException>(() => CLicence.VerifyLicenceCRC(licence)).Code);
            Assert.Equal(0, CLicence.GetLicenceType(licence));
            CLicence.GetLicenceTime(licence, out DateTime validTime);
            Assert.Equal(default, validTime);
        }

        [Fact]
        public void Sessions_without_a_peer_refuse_to_encrypt()
        {
            using var library = new CLibrary();
            var session = new CClientSession();

            Assert.False(session.IsInitialized());
            Assert.False(new CServerSession().IsInitialized());
            // A client session that was never initialized is refused with InvalidArgs, while a
            // null session raises ArgumentNullException instead of an AMCryptoException.
            Assert.Equal(AMCryptoErrorCode.InvalidArgs, Assert.Throws<AMCryptoException>(() => library.EncryptData(session, new byte[] { 1 })).Code);
            Assert.Throws<ArgumentNullException>(() => library.DecryptData(null, new byte[] { 1 }));
        }

        [Fact]
        public void Hashing_with_a_key_needs_its_signing_certificate()
        {
            using var carriers = new CKeyCarriers();
            // Three arbitrary bytes load as a key and an empty array is refused; the loaded key
            // has no signing certificate, and Begin on the hash needs one.
            using var key = carriers.GetPrivateKeyFromBin(new byte[] { 1, 2, 3 }, "password");
            using var hash = new CHashIterator();

            Assert.False(key.IsSignCertPresent());
            Assert.Equal(AMCryptoErrorCode.CertSignConformPrivateKeyNotFound, Assert.Throws<AMCryptoException>(() => hash.Begin(key)).Code);
            Assert.Equal(AMCryptoErrorCode.WrongContent, Assert.Throws<AMCryptoException>(() => carriers.GetPrivateKeyFromBin(new byte[0], "password")).Code);
            // Zero arguments and an empty string are refused with InvalidArgs.
            Assert.Equal(AMCryptoErrorCode.InvalidArgs, Assert.Throws<AMCryptoException>(() => carriers.ChangeKeyPassword(0, 0, "", "old", "new")).Code);
        }
    }
}
