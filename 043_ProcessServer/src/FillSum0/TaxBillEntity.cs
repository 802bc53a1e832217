using System.Linq;
using ExecutableUpdates.Common;

namespace FillSum0
{
    /// <summary>A tax bill as 043 reads it: the total and the supplies at the zero rate.</summary>
    public class TaxBillEntity
    {
        public string FileName { get; set; }

        /// <summary>Total with VAT (R04G11; on a packing list R01G9 + R01G111 + R01G10 + R01G11 + R02G9 + R02G111, as MoveBinaryData.TaxBillEntity reads it).</summary>
        public double Sum { get; set; }

        /// <summary>Supplies at 0% on the customs territory (R01G8).</summary>
        public double Sum0 { get; set; }

        /// <summary>Supplies at 0%, code 901: export (R01G9).</summary>
        public double Sum0_901 { get; set; }

        /// <summary>Supplies free of VAT, code 903 (R01G10).</summary>
        public double Sum0_903 { get; set; }

        /// <returns>The tax bill, or null where <see cref="TaxBillXml.Load"/> finds no XML in the file.</returns>
        public static TaxBillEntity CreateTaxBillEntity(string filename, byte[] item)
        {
            var xmlDoc = TaxBillXml.Load(item);
            if (xmlDoc == null)
                return null;
            var sum = TaxBillXml.IsPackingScheme(xmlDoc)
                ? new[] { "R01G9", "R01G111", "R01G10", "R01G11", "R02G9", "R02G111" }.Sum(tag => TaxBillXml.GetSumFromXml(xmlDoc, TaxBillXml.Body + tag))
                : TaxBillXml.GetSumFromXml(xmlDoc, TaxBillXml.Body + "R04G11");
            return new TaxBillEntity
            {
                FileName = filename,
                Sum = sum,
                Sum0 = TaxBillXml.GetSumFromXml(xmlDoc, TaxBillXml.Body + "R01G8"),
                Sum0_901 = TaxBillXml.GetSumFromXml(xmlDoc, TaxBillXml.Body + "R01G9"),
                Sum0_903 = TaxBillXml.GetSumFromXml(xmlDoc, TaxBillXml.Body + "R01G10")
            };
        }
    }
}
