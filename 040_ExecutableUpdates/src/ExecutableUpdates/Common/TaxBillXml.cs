using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ExecutableUpdates.Common
{
    /// <summary>
    /// Reads a DECLAR tax-bill file as MoveBinaryData.TaxBillEntity does: the XML itself, or the XML after
    /// an FNS header in windows-1251; values of elements by path; sums with either decimal separator.
    /// </summary>
    public static class TaxBillXml
    {
        public const string Head = "/DECLAR/DECLARHEAD/";
        public const string Body = "/DECLAR/DECLARBODY/";

        /// <returns>The file as an XML document whatever its root; where it does not parse, the part from "&lt;?xml" to "&lt;/DECLAR&gt;" read in windows-1251 (after an FNS header); null where the file has no such part.</returns>
        public static XDocument Load(byte[] item)
        {
            try
            {
                using (var itemStream = new MemoryStream(item))
                    return XDocument.Load(itemStream);
            }
            catch (Exception)
            {
                // Детект конца FNS заголовка
                var xmlSeachText = Encoding.GetEncoding(1251).GetString(item);
                var start = xmlSeachText.IndexOf("<?xml", StringComparison.Ordinal);
                var end = start >= 0 ? xmlSeachText.IndexOf("</DECLAR>", start, StringComparison.Ordinal) : -1;
                if (end < 0)
                    return null;
                using (var itemStream = new MemoryStream(Encoding.GetEncoding(1251).GetBytes(xmlSeachText.Substring(start, end - start + 9))))
                    return XDocument.Load(itemStream);
            }
        }

        public static string GetValueFromElement(XDocument xmlDoc, string path)
        {
            var element = xmlDoc.XPathSelectElement(path);
            return element != null ? element.Value : string.Empty;
        }

        /// <returns>The trimmed text of the element, or null where it is absent or empty.</returns>
        public static string GetTextFromElement(XDocument xmlDoc, string path)
        {
            var value = GetValueFromElement(xmlDoc, path).Trim();
            return value.Length > 0 ? value : null;
        }

        /// <summary>A check box of the form: "1" when marked.</summary>
        public static bool GetFlagFromElement(XDocument xmlDoc, string path)
        {
            return GetValueFromElement(xmlDoc, path).Trim() == "1";
        }

        public static double GetSumFromXml(XDocument xmlDoc, string path)
        {
            double sum;
            var sumTemp = GetValueFromElement(xmlDoc, path).Trim(' ');
            double.TryParse(sumTemp.Replace(',', '.'), NumberStyles.Currency, CultureInfo.InvariantCulture, out sum);
            return sum;
        }

        /// <summary>A date of the form, written ddMMyyyy.</summary>
        public static DateTime? GetDateFromElement(XDocument xmlDoc, string path)
        {
            DateTime date;
            return DateTime.TryParseExact(GetValueFromElement(xmlDoc, path).Trim(), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
        }

        /// <summary>Packing-list scheme (J12/F12 with C_DOC_SUB 012), whose sums stand in other rows.</summary>
        public static bool IsPackingScheme(XDocument xmlDoc)
        {
            var docCode = GetValueFromElement(xmlDoc, Head + "C_DOC");
            return (docCode == "J12" || docCode == "F12") && GetValueFromElement(xmlDoc, Head + "C_DOC_SUB") == "012";
        }
    }
}
