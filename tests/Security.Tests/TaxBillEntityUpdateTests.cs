/*
 * Tests updates 040, 043, 044 and 048, each of which fills TaxBills columns from the report XML
 * stored in binary.db. With builds a user DB whose Reports and TaxBills rows share each file name,
 * plus a binary.db whose Reports rows share each Id. TaxBills reads the chosen columns back in
 * insert order as pipe-joined strings.
 */
using System;
using System.Linq;
using System.Text;
using Xunit;

namespace Security.Tests
{
    // 040, 043, 044, 048: tax bills read from binary.db through each part's TaxBillEntity.
    public class TaxBillEntityUpdateTests
    {
        // a J1201009 file name (version "09": index 21 is '9') and a J1201010 one
        const string V09 = "26591234567890J1201009100000017031220182659.XML", V09b = "26591234567890J1201009100000019031220182659.XML", V09c = "26591234567890J1201009100000021031220182659.XML", V10 = "26591234567890J1201010100000018031220182659.XML", V10b = "26591234567890J1201010100000020031220182659.XML";

        static Db With(string taxBillColumns, params (int type, string name, byte[] file)[] reports)
        {
            var db = new Db();
            Db.Exec(db.UserMdb, $"CREATE TABLE Reports(Id int, ReportTypeId int, FileName text); CREATE TABLE TaxBills(FileName text, {taxBillColumns})");
            Db.Exec(db.BinaryDb, "CREATE TABLE Reports(Id INTEGER, FileData BLOB)");
            for (int i = 0; i < reports.Length; i++)
            {
                // Each TaxBills row holds only FileName, so the columns under test start null and
                // show exactly what the update wrote.
                Db.Exec(db.UserMdb, "INSERT INTO Reports VALUES (?,?,?); INSERT INTO TaxBills(FileName) VALUES (?)", i + 1, reports[i].type, reports[i].name, reports[i].name);
                Db.Exec(db.BinaryDb, "INSERT INTO Reports VALUES (?,?)", i + 1, reports[i].file);
            }
            return db;
        }

        static string[] TaxBills(Db db, string columns) =>
            Db.Rows(db.UserMdb, $"SELECT {columns} FROM TaxBills ORDER BY rowid").Select(r => string.Join("|", r.Select(v => FormattableString.Invariant($"{v}")))).ToArray();

        [Fact]
        public void U040_fills_branch_numbers_and_marks_of_version_9_tax_bills()
        {
            using var db = With("SellerBranchNumber text, BuyerBranchNumber text, HERPN0 boolean, HERPN boolean, H03 boolean, R03G10S text, HORIG1 boolean, HTYPR text",
                (93, V09, Parts.Data("J1201010.xml")), (93, V10, Parts.Data("J1201010.xml")));

            Assert.Equal(0, Parts.Execute("040", db.UserMdb).Item1);

            // Both rows have the same J1201010.xml body, but the version 10 row gets no branch
            // numbers and only zero marks, so the version in the file name decides.
            Assert.Equal(new[] { "3|5|1|0|1|02|1|02", "||0|0|0||0|" },
                TaxBills(db, "SellerBranchNumber, BuyerBranchNumber, CAST(HERPN0 AS int), CAST(HERPN AS int), CAST(H03 AS int), R03G10S, CAST(HORIG1 AS int), HTYPR"));
        }

        [Fact]
        public void U043_fills_sums_at_the_zero_rate_and_the_total_of_a_packing_list_as_049()
        {
            using var db = With("Sum double, Sum0 double, Sum0_901 double, Sum0_903 double",
                (95, V09, Parts.Data("J1201010.xml")), (93, V09b, Parts.Data("J1201010.xml")), (327, V09c, Parts.Data("J1201012.xml")));

            Assert.Equal(0, Parts.Execute("043", db.UserMdb).Item1);

            // the totals 049 writes for the same files (BinaryDbUpdateTests): 1200.5 and 197
            Assert.Equal(new[] { "1200.5|10|20.5|30", "|||", "197|0|100|50" }, TaxBills(db, "Sum, Sum0, Sum0_901, Sum0_903"));
        }

        [Fact]
        public void U044_fills_vat_of_tax_bills_and_packing_lists()
        {
            using var db = With("SumVat double, SumVat7Percent double",
                (93, V10, Parts.Data("J1201010.xml")), (327, V09, Parts.Data("J1201012.xml")), (426, V09b, Parts.Data("J1201010.xml")));

            Assert.Equal(0, Parts.Execute("044", db.UserMdb).Item1);

            // The type 426 row keeps both columns null, which prints as a lone |.
            Assert.Equal(new[] { "200.08|0", "20|3.5", "|" }, TaxBills(db, "SumVat, SumVat7Percent"));
        }

        [Fact]
        public void U048_fills_the_UKTZED_code_also_after_a_file_header_and_empty_without_goods_rows()
        {
            var withHeader = Encoding.ASCII.GetBytes("FNS HEADER 0001\r\n").Concat(Parts.Data("J1201012.xml")).ToArray();
            // Removes the goods row with code 4415 from the body, so this file has no UKTZED to
            // give.
            var noGoods = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(Parts.Data("J1201012.xml")).Replace("<RXXXXG4 ROWNUM=\"1\">4415</RXXXXG4>", ""));
            using var db = With("UKTZED text", (1264, V10, Parts.Data("J1201010.xml")), (1273, V09, withHeader), (93, V09b, Parts.Data("J1201010.xml")), (1263, V10b, noGoods));

            Assert.Equal(0, Parts.Execute("048", db.UserMdb).Item1);

            // UKTZED IS NULL separates null from empty: the type 93 row stays null, while the file
            // without that goods row gets an empty string.
            Assert.Equal(new[] { "4802|0", "4415|0", "|1", "|0" }, TaxBills(db, "UKTZED, UKTZED IS NULL"));
        }
    }
}
