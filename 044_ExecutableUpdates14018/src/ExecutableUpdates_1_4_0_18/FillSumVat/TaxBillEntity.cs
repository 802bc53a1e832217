using ExecutableUpdates.Common;

namespace FillSumVat
{
    /// <summary>A tax bill as 044 reads it: VAT at 20% and at 7%, as MoveBinaryData.TaxBillEntity reads them.</summary>
    public class TaxBillEntity
    {
        public string FileName { get; set; }
        public double SumVat { get; set; }
        public double SumVat7Percent { get; set; }

        /// <returns>The tax bill, or null where <see cref="TaxBillXml.Load"/> finds no XML in the file.</returns>
        public static TaxBillEntity CreateTaxBillEntity(string filename, byte[] item)
        {
            var xmlDoc = TaxBillXml.Load(item);
            if (xmlDoc == null)
                return null;
            var packing = TaxBillXml.IsPackingScheme(xmlDoc);
            return new TaxBillEntity
            {
                FileName = filename,
                SumVat = TaxBillXml.GetSumFromXml(xmlDoc, TaxBillXml.Body + (packing ? "R02G9" : "R03G7")),
                SumVat7Percent = TaxBillXml.GetSumFromXml(xmlDoc, TaxBillXml.Body + (packing ? "R02G111" : "R03G109"))
            };
        }
    }
}
