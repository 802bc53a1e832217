// Example of 018 CSPLibNET: a distinguished name decoded, changed and encoded again, general names,
// a time, and the MD4 and MD5 digests of a text.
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
