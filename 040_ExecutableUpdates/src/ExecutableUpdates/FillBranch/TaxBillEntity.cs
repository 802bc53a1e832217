/*
 * Turns the bytes of one tax bill file into the branch numbers, marks and text fields that this
 * step reads. TaxBillXml.Load parses the bytes, and each property is then read from its own
 * element under TaxBillXml.Body: text through GetTextFromElement and marks through
 * GetFlagFromElement.
 */
using ExecutableUpdates.Common;

namespace FillBranch
{
    /// <summary>A tax bill as 040 reads it: branch numbers, the marks and reasons of the DECLAR body.</summary>
    public class TaxBillEntity
    {
        public string FileName { get; set; }
        /// <summary>
        /// Read from the body element HNUM2.
        /// </summary>
        public string SellerBranchNumber { get; set; }
        /// <summary>
        /// Read from the body element HFBUY.
        /// </summary>
        public string BuyerBranchNumber { get; set; }
        /// <summary>
        /// The four marks are booleans from GetFlagFromElement, each read from the element of the
        /// same name.
        /// </summary>
        public bool HERPN0 { get; set; }
        public bool HERPN { get; set; }
        public bool H03 { get; set; }
        public bool HORIG1 { get; set; }
        public string R03G10S { get; set; }
        public string HTYPR { get; set; }

        /// <returns>The tax bill, or null where <see cref="TaxBillXml.Load"/> finds no XML in the file.</returns>
        public static TaxBillEntity CreateTaxBillEntity(string filename, byte[] item)
        {
            var xmlDoc = TaxBillXml.Load(item);
            // Stops before any element is read, so a caller gets null rather than an entity with
            // empty fields.
            if (xmlDoc == null)
                return null;
            return new TaxBillEntity
            {
                FileName = filename,
                SellerBranchNumber = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "HNUM2"),
                BuyerBranchNumber = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "HFBUY"),
                HERPN0 = TaxBillXml.GetFlagFromElement(xmlDoc, TaxBillXml.Body + "HERPN0"),
                HERPN = TaxBillXml.GetFlagFromElement(xmlDoc, TaxBillXml.Body + "HERPN"),
                H03 = TaxBillXml.GetFlagFromElement(xmlDoc, TaxBillXml.Body + "H03"),
                HORIG1 = TaxBillXml.GetFlagFromElement(xmlDoc, TaxBillXml.Body + "HORIG1"),
                R03G10S = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "R03G10S"),
                HTYPR = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "HTYPR")
            };
        }
    }
}
