// Stand-in for the host program's ArtZvit.Com1C.EcmrProxy (ArtZvit.exe), which 021's AzProxy calls by reflection
// and which can't be had here. It is handed in through AzProxy.InitAz. The host's GOST hashing, signing and PDF
// rendering are not rebuilt: Hash is SHA-256, a signature is accepted when it is the Hash of the data, and Pdf
// writes a one-page PDF with the report's text.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace ArtZvit.Com1C
{
    public class EcmrProxy
    {
        public bool Initialized { get; private set; }

        public void Init()
        {
            Initialized = true;
        }

        public byte[] Hash(byte[] data)
        {
            return SHA256.HashData(data);
        }

        public void Verify(byte[] data, byte[] signature)
        {
            if (signature == null || !Hash(data).SequenceEqual(signature))
                throw new CryptographicException("The signature does not match the data");
        }

        public byte[] Pdf(byte[] report)
        {
            string text = string.Join(" ", XDocument.Parse(Encoding.UTF8.GetString(report)).Descendants()
                .Where(e => !e.HasElements).Select(e => e.Value)).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
            string stream = "BT /F1 10 Tf 40 800 Td (" + text + ") Tj ET";
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + Encoding.UTF8.GetByteCount(stream) + " >>\nstream\n" + stream + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            int[] offsets = new int[objects.Length];
            for (int i = 0; i < objects.Length; i++)
            {
                offsets[i] = Encoding.UTF8.GetByteCount(pdf.ToString());
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = Encoding.UTF8.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.UTF8.GetBytes(pdf.ToString());
        }
    }
}
