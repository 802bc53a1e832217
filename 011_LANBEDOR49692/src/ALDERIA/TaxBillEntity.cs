/*
 * Reads a tax bill from raw file bytes into a flat record of strings, dates and two decimals.
 * Process passes the bytes to TaxBillXml.Load and throws InvalidDataException when that gives
 * null. It then fills each property from one element under the TaxBillXml.Body path. Names, codes
 * and numbers are read as text, HFILL and HPODFILL as dates, and GROSSMASS and GROSSVOLUME as sums
 * cast to decimal. NumericCreateDate turns CreationDate into one integer that can be compared.
 */
using System;
using System.IO;
using ExecutableUpdates.Common;

namespace ALDERIA
{
    /// <summary>
    /// A document of the TaxBills journal read from its DECLAR file: parties, numbers and dates of the head,
    /// the UKT ZED code of the first row, and the gross weight and volume of the goods.
    /// </summary>
    public class TaxBillEntity
    {
        /// <summary>
        /// Process never sets this, so a record built there has no file name until one is assigned.
        /// </summary>
        public string FileName { get; set; }
        public string Number { get; set; }
        public string Seller { get; set; }
        public string Buyer { get; set; }
        public string SellerCode { get; set; }
        public string BuyerCode { get; set; }
        public string SellerEdrpou { get; set; }
        public string BuyerEdrpou { get; set; }
        public string SellerBranchNumber { get; set; }
        public string BuyerBranchNumber { get; set; }
        /// <summary>
        /// Null when GetDateFromElement yields no date for HFILL; NumericCreateDate then gives 0.
        /// </summary>
        public DateTime? CreationDate { get; set; }
        public string TaxBillNumber { get; set; }
        public DateTime? TaxBillDate { get; set; }
        public string CorrectionNumber { get; set; }
        /// <summary>
        /// Taken from GROSSMASS through GetSumFromXml and cast to decimal, so it has the precision
        /// of that sum.
        /// </summary>
        public decimal Weight { get; set; }
        public decimal Volume { get; set; }
        public string UKTZED { get; set; }

        /// <summary>CreationDate as Year * 400 + DayOfYear, 0 without a date.</summary>
        public int NumericCreateDate
        {
            // DayOfYear never exceeds 366, below 400, so a later day always gives a larger number
            // and the time of day is ignored. For example, 2 February 2024 gives 2024 * 400 + 33 =
            // 809633.
            get { return CreationDate.HasValue ? CreationDate.Value.Year * 400 + CreationDate.Value.DayOfYear : 0; }
        }

        /// <exception cref="InvalidDataException">The file holds no DECLAR.</exception>
        public static TaxBillEntity Process(byte[] content)
        {
            var xmlDoc = TaxBillXml.Load(content);
            if (xmlDoc == null)
                throw new InvalidDataException("No DECLAR document in the file.");
            // Every element path is Body plus a fixed element name, so all fields come from the
            // same part of the document.
            return new TaxBillEntity
            {
                Number = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "HNUM"),
                CorrectionNumber = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "HNUM1"),
                Seller = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "HNAMESEL"),
                Buyer = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "HNAMEBUY"),
                SellerCode = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "HKSEL"),
                BuyerCode = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "HKBUY"),
                SellerEdrpou = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "HTINSEL"),
                BuyerEdrpou = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "HTINBUY"),
                SellerBranchNumber = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "HNUM2"),
                BuyerBranchNumber = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "HFBUY"),
                CreationDate = TaxBillXml.GetDateFromElement(xmlDoc, TaxBillXml.Body + "HFILL"),
                TaxBillNumber = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "HPODNUM"),
                TaxBillDate = TaxBillXml.GetDateFromElement(xmlDoc, TaxBillXml.Body + "HPODFILL"),
                UKTZED = TaxBillXml.GetTextFromElement(xmlDoc, TaxBillXml.Body + "RXXXXG4"),
                Weight = (decimal)TaxBillXml.GetSumFromXml(xmlDoc, TaxBillXml.Body + "GROSSMASS"),
                Volume = (decimal)TaxBillXml.GetSumFromXml(xmlDoc, TaxBillXml.Body + "GROSSVOLUME")
            };
        }
    }
}
