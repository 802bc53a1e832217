/*
 * Extracts sum and VAT totals from an XML declaration stored as bytes. CreateTaxBillEntity loads
 * the document, falling back to cutting the XML out of surrounding data when a direct load fails.
 * FillTaxBillFromXml then reads fixed /DECLAR paths chosen by the document code and sub-code.
 * Missing or unparseable values become 0.
 */
using System;
using System.Text;
using System.Xml.Linq;
using System.IO;
using System.Xml.XPath;
using System.Globalization;

namespace MoveBinaryData
{
  public class TaxBillEntity
  {
    private string _filename;
    public string FileName
    {
      get { return _filename; }
      set { _filename = value; }
    }

    private double _vat20;
    public double Vat20
    {
      get { return _vat20; }
      set { _vat20 = value; }
    }

    private double _vat7;
    public double Vat7
    {
      get { return _vat7; }
      set { _vat7 = value; }
    }

    private double _sum;
    public double Sum
    {
      get { return _sum; }
      set { _sum = value; }
    }

    public static TaxBillEntity CreateTaxBillEntity(string filename, byte[] item)
    {
      XDocument xmlDoc = null;
      try
      {
        using (var itemStream = new MemoryStream(item))
          xmlDoc = XDocument.Load(itemStream);
      }
      catch (Exception)
      {
        // Детект конца FNS заголовка
        var xmlSeachText = Encoding.GetEncoding(1251).GetString(item);
        // Code page 1251 maps each byte to one character, so text markers can be searched for even
        // in non-XML bytes around the document.
        var start = xmlSeachText.IndexOf("<?xml");
        if (start >= 0)
        {
          var end = xmlSeachText.IndexOf("</DECLAR>", start);
          if (end >= 0)
          {
            // 9 is the length of </DECLAR>, so the closing tag is kept: with start 40 and end 500
            // the substring covers characters 40 to 508.
            var xmlLoadText = xmlSeachText.Substring(start, end - start + 9);
            item = Encoding.GetEncoding(1251).GetBytes(xmlLoadText);
            // If either marker is missing, xmlDoc stays null and is passed on as is.
            using (var itemStream = new MemoryStream(item))
              xmlDoc = XDocument.Load(itemStream);
          }
        }
      }
      var taxBill = new TaxBillEntity { FileName = filename };
      FillTaxBillFromXml(xmlDoc, taxBill);
      return taxBill;
    }

    private static string GetValueFromElement(XDocument xmlDoc, string path)
    {
      // Only the first element matching the path is used; an absent element yields an empty
      // string.
      string value = string.Empty;
      var element = xmlDoc.XPathSelectElement(path);
      if (element != null)
        value = element.Value;
      return value;
    }

    private static void FillTaxBillFromXml(XDocument xmlDoc, TaxBillEntity taxBill)
    {
      string docCode = GetValueFromElement(xmlDoc, "/DECLAR/DECLARHEAD/C_DOC");
      // Code J12 or F12 with sub-code 012 uses the row 01/02 layout below; every other document
      // reads R04G11, R03G7 and R03G109.
      bool isPackingScheme = (docCode == "J12" || docCode == "F12") && GetValueFromElement(xmlDoc, "/DECLAR/DECLARHEAD/C_DOC_SUB") == "012";
      if (!isPackingScheme)
      {
        var sum = GetValueFromElement(xmlDoc, "/DECLAR/DECLARBODY/R04G11");
        sum = sum.TrimStart(' ').TrimEnd(' ');
        // Each total is set to 0 first, so an empty or unparseable value leaves 0; commas become
        // dots, so "12,50" parses as 12.5.
        taxBill.Sum = 0;
        double tempSum;
        if (double.TryParse(sum.Replace(',', '.'), System.Globalization.NumberStyles.Currency, System.Globalization.CultureInfo.InvariantCulture, out tempSum))
          taxBill.Sum = tempSum;

        var sumVat20 = GetValueFromElement(xmlDoc, "/DECLAR/DECLARBODY/R03G7");
        sumVat20 = sumVat20.TrimStart(' ').TrimEnd(' ');
        taxBill.Vat20 = 0;
        double tempSumVat20;
        if (double.TryParse(sumVat20.Replace(',', '.'), System.Globalization.NumberStyles.Currency, System.Globalization.CultureInfo.InvariantCulture, out tempSumVat20))
          taxBill.Vat20 = tempSumVat20;

        var sumVat07 = GetValueFromElement(xmlDoc, "/DECLAR/DECLARBODY/R03G109");
        sumVat07 = sumVat07.TrimStart(' ').TrimEnd(' ');
        taxBill.Vat7 = 0;
        double tempSumVat7;
        if (double.TryParse(sumVat07.Replace(',', '.'), System.Globalization.NumberStyles.Currency, System.Globalization.CultureInfo.InvariantCulture, out tempSumVat7))
          taxBill.Vat7 = tempSumVat7;
      }
      else
      {
        // Всего с учетом НДС
        double sumWOVat20 = GetSumFromXml(xmlDoc, "/DECLAR/DECLARBODY/R01G9");
        double sumVat20 = GetSumFromXml(xmlDoc, "/DECLAR/DECLARBODY/R01G111");
        double sumWOVat7 = GetSumFromXml(xmlDoc, "/DECLAR/DECLARBODY/R01G10");
        double sumVat7 = GetSumFromXml(xmlDoc, "/DECLAR/DECLARBODY/R01G11");

        // НДС по ставке 20%
        double sumForVat20 = GetSumFromXml(xmlDoc, "/DECLAR/DECLARBODY/R02G9");

        // НДС по ставке 7%
        double sumForVat7 = GetSumFromXml(xmlDoc, "/DECLAR/DECLARBODY/R02G111");

        // Adds the four row 01 amounts, then both row 02 VAT amounts: 100, 0, 50 and 0 plus 20 and
        // 3.5 gives 173.5.
        taxBill.Sum = sumWOVat20 + sumVat20 + sumWOVat7 + sumVat7;
        taxBill.Vat20 = sumForVat20;
        taxBill.Vat7 = sumForVat7;
        taxBill.Sum += taxBill.Vat20 + taxBill.Vat7;
      }
    }

    private static double GetSumFromXml(XDocument xmlDoc, string tagName)
    {
      // TryParse leaves sum at 0 when the element is missing or unparseable, so a bad value gives
      // 0 instead of an exception.
      double sum;
      var sumTemp = GetValueFromElement(xmlDoc, tagName);
      sumTemp = sumTemp.TrimStart(' ').TrimEnd(' ');
      double.TryParse(sumTemp.Replace(',', '.'), System.Globalization.NumberStyles.Currency, System.Globalization.CultureInfo.InvariantCulture, out sum);
      return sum;
    }
  }
}
