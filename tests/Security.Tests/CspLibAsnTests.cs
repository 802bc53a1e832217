/*
 * Round-trips ASN.1 DER through the library's codec types. Each test builds bytes with .NET's
 * AsnWriter or X500DistinguishedName and decodes them into a Codec subclass through Decoded.
 * Decoded also demands that encoding again gives exactly the same bytes. The tests then check the
 * decoded fields, the setters and the printed form. Other tests cover refusals: mismatched tags,
 * short content or trailing bytes must raise EDecode, and an OID the encoder rejects must raise
 * EEncode. The digest test feeds MD4 and MD5 in two pieces.
 */
using System;
using System.Formats.Asn1;
using System.Numerics;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using CSPLibNET;
using Xunit;

namespace Security.Tests
{
    // 018 CSPLibNET, the ASN.1 core: DER made by .NET's AsnWriter and X500DistinguishedName is decoded,
    // encoded again to the same bytes and printed; the digests against the RFC 1320/1321 vectors.
    public class CspLibAsnTests
    {
        /// <summary>
        /// Decodes der into the given token and asserts that encoding it again gives the same DER
        /// byte for byte. Every caller therefore gets a round-trip check along with the decode. The
        /// same instance is returned so the caller can inspect its fields.
        /// </summary>
        static T Decoded<T>(T token, byte[] der) where T : Codec
        {
            token.DecodeByteArray(der);
            Assert.Equal(der, token.EncodeByteArray());
            return token;
        }

        /// <summary>
        /// Runs the callback on a fresh DER writer and returns the finished encoding. DER makes
        /// each value's bytes canonical, which is what lets Decoded and the tests compare encodings
        /// with Assert.Equal.
        /// </summary>
        static byte[] Der(Action<AsnWriter> write)
        {
            var writer = new AsnWriter(AsnEncodingRules.DER);
            write(writer);
            return writer.Encode();
        }

        [Fact]
        public void Distinguished_name_is_read_changed_and_written_back()
        {
            var dn = new X500DistinguishedName("CN=Тест Тестович, O=Example Labs, C=UA");

            var name = Decoded(new RDNSequence(), dn.RawData);

            // The assertions tie NameOID(3) to the CN text and NameOID(6) to C.
            Assert.Equal("Тест Тестович", name.getvalue(Codec.NameOID(3)));
            Assert.Equal("UA", name.getvalue(Codec.NameOID(6)));
            // An attribute the name does not hold reads as an empty string, not null and not an
            // exception.
            Assert.Equal("", name.getvalue(Codec.NameOID(7)));
            // ToString prints attributes by dotted OID, as the organization shows here, while
            // .NET's Name property below prints short labels.
            Assert.Contains("2.5.4.10=Example Labs", name.ToString());
            // Setting an absent attribute adds it, and setting NameOID(10) to an empty string
            // drops O, since the expected text lacks it. The new L is added after the existing
            // RDNs, and .NET's Name prints the sequence last first, so L appears first.
            name.setvalue(Codec.NameOID(7), "Київ");
            name.setvalue(Codec.NameOID(10), "");
            Assert.Equal("L=Київ, CN=Тест Тестович, C=UA", new X500DistinguishedName(name.EncodeByteArray()).Name);
        }

        [Fact]
        public void Object_identifier_is_read_and_written_from_its_text()
        {
            byte[] der = Der(w => w.WriteObjectIdentifier("1.2.804.2.1.1.1.1.3.1.1"));

            Assert.Equal("1.2.804.2.1.1.1.1.3.1.1", Decoded(new ObjectIdentifier(), der).value);
            Assert.Equal(der, new ObjectIdentifier("1.2.804.2.1.1.1.1.3.1.1").EncodeByteArray());
            // X.690 allows only 0, 1 or 2 as the first arc, so encoding "3.1" must throw EEncode
            // instead of producing bytes.
            Assert.Throws<EEncode>(() => new ObjectIdentifier("3.1").EncodeByteArray());
        }

        [Fact]
        public void UTC_and_generalized_times_are_read_and_normalized()
        {
            var when = new DateTimeOffset(2026, 12, 10, 12, 30, 5, TimeSpan.Zero);

            var utc = Decoded(new Time(), Der(w => w.WriteUtcTime(when)));
            var general = Decoded(new Time(), Der(w => w.WriteGeneralizedTime(when)));

            // getTime returns the text of whichever form was decoded: 12 digits plus Z for
            // UTCTime, 14 digits plus Z for GeneralizedTime.
            Assert.Equal("261210123005Z", utc.getTime());
            Assert.Equal("20261210123005Z", general.getTime());
            // A Time built with false and given the 14-digit text encodes as the UTCTime bytes
            // .NET writes for the same instant, so the year is cut to two digits on output.
            var written = new Time(false);
            written.setTime("20261210123005Z");
            Assert.Equal(Der(w => w.WriteUtcTime(when)), written.EncodeByteArray());
        }

        [Fact]
        public void Bit_string_keeps_its_unused_bits()
        {
            // Three unused bits leave 13 data bits out of 16. 0xA5 gives 10100101 and the top five
            // bits of 0xC0 give 11000, so ToString prints "1010010111000".
            byte[] der = Der(w => w.WriteBitString(new byte[] { 0xA5, 0xC0 }, 3));

            var bits = Decoded(new BitString(), der);

            Assert.Equal(3, bits.unused);
            Assert.Equal(new byte[] { 0xA5, 0xC0 }, bits.value);
            Assert.Equal("1010010111000", bits.ToString());
        }

        [Fact]
        public void General_names_of_each_kind_are_found_by_type()
        {
            byte[] directory = new X500DistinguishedName("CN=Каталог").RawData;
            byte[] der = Der(w =>
            {
                using (w.PushSequence())
                {
                    // The e-mail and the two DNS names use implicit context tags 1 and 2 over
                    // IA5String. The directory name is placed inside an explicit constructed [4]
                    // around the raw Name DER.
                    w.WriteCharacterString(UniversalTagNumber.IA5String, "ca@example.com", new Asn1Tag(TagClass.ContextSpecific, 1));
                    w.WriteCharacterString(UniversalTagNumber.IA5String, "example.com", new Asn1Tag(TagClass.ContextSpecific, 2));
                    w.WriteCharacterString(UniversalTagNumber.IA5String, "ca.example.com", new Asn1Tag(TagClass.ContextSpecific, 2));
                    using (w.PushSequence(new Asn1Tag(TagClass.ContextSpecific, 4, true)))
                        w.WriteEncodedValue(directory);
                }
            });

            var names = Decoded(new GeneralNames(), der);

            // The index counts only names of the requested kind. Index 1 of dNSName is the second
            // DNS entry, although it is element 2 of the sequence.
            Assert.Equal("ca@example.com", names.getvalue(GeneralName.rfc822Name, 0));
            Assert.Equal("ca.example.com", names.getvalue(GeneralName.dNSName, 1));
            // A kind with no entries gives an empty string.
            Assert.Equal("", names.getvalue(GeneralName.uRI, 0));
            Assert.Equal("Каталог", names.getDirectoryName(0).getvalue(Codec.NameOID(3)));
            // Element 0 is the e-mail name, so asking it for a directory name throws EDecode.
            Assert.Throws<EDecode>(() => ((GeneralName)names.at(0)).getDirectoryName());
        }

        [Fact]
        public void Integers_are_read_in_their_sign_and_serials_little_endian()
        {
            // -129 needs two bytes, FF 7F, in two's complement, which exercises the sign. 32768
            // needs a leading zero byte, 00 80 00, to stay positive, so encoding has to add it.
            Assert.Equal(-129, Decoded(new ShortInteger(), Der(w => w.WriteInteger(-129))).value);
            Assert.Equal(Der(w => w.WriteInteger(32768)), new ShortInteger { value = 32768 }.EncodeByteArray());

            // A leading 00 in the hex keeps the BigInteger positive, so the DER is 02 09 00 F1 …
            // 88. UaSerialNumber drops the sign byte and stores the eight magnitude bytes
            // reversed. LongInteger, given those reversed bytes, rebuilds the same DER.
            byte[] serial = Der(w => w.WriteInteger(BigInteger.Parse("00F1E2D3C4B5A69788", System.Globalization.NumberStyles.HexNumber)));
            var number = Decoded(new UaSerialNumber(), serial);
            Assert.Equal(new byte[] { 0x88, 0x97, 0xA6, 0xB5, 0xC4, 0xD3, 0xE2, 0xF1 }, number.value);
            Assert.Equal(serial, new LongInteger { value = number.value }.EncodeByteArray());
        }

        [Fact]
        public void Optional_members_are_skipped_when_absent()
        {
            // A SEQUENCE holding only the status integer still decodes, with the member after it
            // left absent.
            var granted = Decoded(new PKIStatusInfo(), Der(w => { using (w.PushSequence()) w.WriteInteger(0); }));
            var rejected = Decoded(new PKIStatusInfo(), Der(w =>
            {
                using (w.PushSequence())
                {
                    w.WriteInteger(2);
                    w.WriteEncodedValue(new byte[] { 0x03, 0x01, 0x02 });
                }
            }));

            // ToString names the status together with its number. The rejected case also prints
            // what was decoded from the bit string.
            Assert.Equal("PKIStatus: granted:0", granted.ToString());
            Assert.Equal("PKIStatus: rejection:2 BadRequest:2", rejected.ToString());
        }

        [Fact]
        public void Explicit_and_implicit_tags_wrap_and_replace_the_tag()
        {
            var version = new ShortInteger();
            var key = new OctetString();
            // Both the ShortInteger and its EXPLICIT [0] wrapper are marked optional, and the
            // second decode below relies on the wrapper being skipped. The [1] IMPLICIT tag
            // replaces the OCTET STRING tag, matching WriteOctetString with a context tag.
            var sequence = new Sequence().add(Token.EXPLICIT(0x80, version.optional()).optional()).add(Token.IMPLICIT(0x81, key));
            byte[] withVersion = Der(w =>
            {
                using (w.PushSequence())
                {
                    using (w.PushSequence(new Asn1Tag(TagClass.ContextSpecific, 0, true)))
                        w.WriteInteger(2);
                    w.WriteOctetString(new byte[] { 1, 2 }, new Asn1Tag(TagClass.ContextSpecific, 1));
                }
            });

            // Decoding fills the member objects passed into the Sequence, so the local version and
            // key see the values.
            Decoded(sequence, withVersion);
            Assert.Equal(2, version.value);
            Assert.Equal(new byte[] { 1, 2 }, key.value);

            // copy encodes the same bytes but holds new member objects, not the originals.
            var copy = (Sequence)Codec.copy(sequence);
            Assert.Equal(withVersion, copy.EncodeByteArray());
            Assert.NotSame(key, copy.at(1));

            byte[] withoutVersion = Der(w => { using (w.PushSequence()) w.WriteOctetString(new byte[] { 3 }, new Asn1Tag(TagClass.ContextSpecific, 1)); });
            // Decoding input that lacks the [0] element leaves version not updated. isupdated
            // therefore reflects the last decode, not the value kept from the first.
            Decoded(sequence, withoutVersion);
            Assert.False(version.isupdated());
        }

        [Fact]
        public void Wrong_tags_short_data_and_trailing_bytes_are_refused()
        {
            byte[] integer = Der(w => w.WriteInteger(5));

            // Four separate refusals: an INTEGER tag where an OBJECT IDENTIFIER is expected, a
            // length of 3 with only one content byte, a trailing 00 after a complete INTEGER, and
            // a NULL after the status where PKIStatusInfo does not accept one.
            Assert.Throws<EDecode>(() => new ObjectIdentifier().DecodeByteArray(integer));
            Assert.Throws<EDecode>(() => new ShortInteger().DecodeByteArray(new byte[] { 0x02, 0x03, 0x01 }));
            Assert.Throws<EDecode>(() => new ShortInteger().DecodeByteArray(new byte[] { 0x02, 0x01, 0x05, 0x00 }));
            Assert.Throws<EDecode>(() => new PKIStatusInfo().DecodeByteArray(Der(w =>
            {
                using (w.PushSequence()) { w.WriteInteger(0); w.WriteNull(); }
            })));
        }

        [Theory]
        [InlineData("", "31d6cfe0d16ae931b73c59d7e0c089c0", "d47674ac2c7e54972b55dccb0338e717")]
        [InlineData("a", "bde52cb31de33e46245e05fbdbd6fb24", "0c9669ec677a29edba9daea8a68227df")]
        [InlineData("abc", "a448017aaf21d8525fc10ae87aa6729d", "9098b617171e5464c43a69093fed6963")]
        [InlineData("message digest", "d9130a8164549fe818874806e1c7014b", "f96f29e1242dd8c5deea1f2da236645d")]
        [InlineData("abcdefghijklmnopqrstuvwxyz", "d79e1c308aa5bbcdeea8ed63df412da9", "c3b53a57318979fdca76aa57e1fedf12")]
        [InlineData("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789", "043f8582f241db351ce627e153e7f0e4", "d174ab98d277d9f5a5611c2c9f419d9f")]
        [InlineData("12345678901234567890123456789012345678901234567890123456789012345678901234567890", "e33b4ddc9c38f2199c3e7b164fcc0536", "57dd2e907d7d034a1c1ea7dce3fdf122")]
        public void MD4_and_MD5_give_the_RFC_digests(string text, string md4, string md5)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            var digests = new BaseMessageDigest[] { new MD4(), new MD5() };

            // Each digest gets the input in two calls. For the empty string both calls have zero
            // length, and odd lengths split unevenly ("abc" becomes 1 byte then 2). Buffering
            // across update calls must give the published digests.
            foreach (var md in digests)
            {
                md.update(data, 0, data.Length / 2);
                md.update(data, data.Length / 2, data.Length - data.Length / 2);
            }

            // Both results are compared at once as lowercase hex from Codec.toHexString.
            Assert.Equal(new[] { md4, md5 }, Array.ConvertAll(digests, md => Codec.toHexString(md.digest())));
        }
    }
}
