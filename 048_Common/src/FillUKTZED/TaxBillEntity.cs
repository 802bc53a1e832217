using ExecutableUpdates.Common;

namespace FillUKTZED
{
    /// <summary>A tax bill as 048 reads it: the UKT ZED code of its goods (RXXXXG4, the first row; empty where the file has no goods rows).</summary>
    public class TaxBillEntity
    {
        public string FileName { get; set; }
        public string UKTZED { get; set; }

        /// <returns>The tax bill, or null where <see cref="TaxBillXml.Load"/> finds no XML in the file.</returns>
        public static TaxBillEntity CreateTaxBillEntity(string filename, byte[] item)
        {
            var xmlDoc = TaxBillXml.Load(item);
            if (xmlDoc == null)
                return null;
            return new TaxBillEntity { FileName = filename, UKTZED = TaxBillXml.GetValueFromElement(xmlDoc, TaxBillXml.Body + "RXXXXG4").Trim() };
        }
    }
}
