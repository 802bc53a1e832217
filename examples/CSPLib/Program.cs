// Example of 018 CSPLibNET: a distinguished name decoded, changed and encoded again, general names,
// a time, the MD4 and MD5 digests of a text, and a DSTU 4145 certificate and signature.
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using CSPLibNET;

var name = new RDNSequence();
name.DecodeByteArray(new X500DistinguishedName("CN=Тест, O=Example Labs, C=UA").RawData);
Console.WriteLine($"CN: {name.getvalue(Codec.NameOID(3))}, O: {name.getvalue(Codec.NameOID(10))}, C: {name.getvalue(Codec.NameOID(6))}");
name.setvalue(Codec.NameOID(7), "Київ");
Console.WriteLine($"With L: {new X500DistinguishedName(name.EncodeByteArray()).Name}");

var names = new GeneralNames();
names.putvalue(GeneralName.dNSName, "example.com");
names.putDirectoryName(name);
var read = new GeneralNames();
read.DecodeByteArray(names.EncodeByteArray());
Console.WriteLine($"General names: {read.getvalue(GeneralName.dNSName, 0)}, {read.getDirectoryName(0).getvalue(Codec.NameOID(3))}");

var time = new Time(false);
time.setTime("20261210120000Z");
Console.WriteLine($"UTCTime {time.getValue()} = {time.getTime()}: {Codec.toHexString(time.EncodeByteArray())}");

byte[] text = Encoding.ASCII.GetBytes("message digest");
foreach (BaseMessageDigest md in new BaseMessageDigest[] { new MD4(), new MD5() })
{
    md.update(text, 0, text.Length);
    Console.WriteLine($"{md.GetType().Name}(\"message digest\") = {Codec.toHexString(md.digest())}");
}

// A DSTU 4145 key (parameter set 6), its self-signed certificate, and a CMS signature checked by the library.
var pki = new PublicKeyInfo();
pki.Import(Dstu4145Signer.encodeStdAlgorithm(6, Gost28147.DefaultDke, Dstu4145Signer.DSTU4145OID_DSTU), null);
var key = pki.GenerateNewKey(null);
var cert = new Certificate();
cert.Import(new UACertificateInfo { subject = new UASubjectInfo { commonName = "Приклад" }, validAfter = "260101000000Z", validBefore = "360101000000Z", keyUsage = 0xC0 }, pki);
cert.SetSignature(key);
Console.WriteLine($"Certificate: {cert.toUACertificateInfo()}");
var signed = new ObjectToken().setObject(new CMSSignedData(new CMSContent(text), key, cert, true));
var message = new ObjectToken();
message.DecodeByteArray(signed.EncodeByteArray());
Console.WriteLine($"Signed data of {signed.EncodeByteArray().Length} bytes verifies: {((CMSSignedData)message.getObject()).VerifySignature(null)}");
