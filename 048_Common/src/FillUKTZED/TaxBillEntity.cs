using ExecutableUpdates.Common;

namespace FillUKTZED
{
    /// <summary>A tax bill as 048 reads it: the UKT ZED code of its goods (RXXXXG4, the first row).</summary>
    public class TaxBillEntity
    {
        public string FileName { get; set; }
        public string UKTZED { get; set; }

        /// <returns>The tax bill, or null where the file holds no DECLAR.</returns>
        public static TaxBillEntity CreateTaxBillEntity(string filename, byte[] item)
        {
            var xmlDoc = TaxBillXml.Load(item);
            if (xmlDoc == null)
                return null;
            return new TaxBillEntity { FileName = filename, UKTZED = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "RXXXXG4") };
        }
    }
}
