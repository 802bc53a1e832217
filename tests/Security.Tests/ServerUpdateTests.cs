/*
 * Runs updates 011 and 012 on two back ends. The first is a SQLite user DB with a separate binary
 * file, run through Parts.Execute. The second is a Pg database run through Parts.ExecuteConnect,
 * where the report data sits in the Reports table itself. Both 011 tests seed the same four
 * reports from Reports011 and compare TaxBills with Expected011, after Rows turns each row into
 * one pipe-joined string.
 */
using System;
using System.Linq;
using Xunit;

namespace Security.Tests
{
    // 011 and 012: on the SQLite user DB, and through ExecuteConnect on PostgreSQL.
    public class ServerUpdateTests
    {
        const string TaxBillColumns = "FileName, Number, Seller, Buyer, SellerCode, BuyerCode, SellerEdrpou, BuyerEdrpou, CreationDate, TaxBillNumber, TaxBillDate, CorrectionNumber, Weight, Volume, UKTZED, NumericCreateDate, SellerBranchNumber, BuyerBranchNumber, DeclarationPeriod";
        /// <summary>
        /// Only A.xml and B.xml are expected to produce rows; C.xml and D.xml produce none, and the
        /// empty fields of B.xml are values the update left null.
        /// </summary>
        static readonly string[] Expected011 =
        {
            "A.xml|4|ТОВ \"Продавець\"|ПП \"Покупець\"|123456789012|210987654321|12345678|87654321|2018-04-05|17|2018-03-15|1|1250.5|3.2|4802|807295|3|5|0",
            "B.xml|17|ТОВ \"Продавець\"|ПП \"Покупець\"|123456789012|210987654321|||2018-03-15||||0|0|4802|807274|3|5|0",
        };

        /// <summary>
        /// Dates are cut to yyyy-MM-dd and other values are formatted with the invariant culture,
        /// so 1250.5 prints with a dot on any machine and SQLite and PostgreSQL rows compare as
        /// equal strings; DBNull prints as empty.
        /// </summary>
        static string[] Rows(System.Collections.Generic.IEnumerable<object[]> rows) =>
            rows.Select(r => string.Join("|", r.Select(v => v is DateTime d ? d.ToString("yyyy-MM-dd") : FormattableString.Invariant($"{v}")))).ToArray();

        static (int type, string name, byte[] file)[] Reports011() => new[]
        {
            (1573, "A.xml", Parts.Data("J1201210.xml")), (1580, "B.xml", Parts.Data("J1201010.xml")), (93, "C.xml", Parts.Data("J1201010.xml")), (1574, "D.xml", new byte[] { 1, 2, 3 }),
        };

        [Fact]
        public void U011_inserts_tax_bills_of_the_listed_report_types_from_binary()
        {
            using var db = new Db();
            var binary = System.IO.Path.Combine(db.Dir, "binary");
            Db.Exec(db.User, "CREATE TABLE Reports(Id integer, FileName text, ReportTypeId int);" +
                "CREATE TABLE TaxBills(Id integer primary key, FileName text, Number text, Seller text, Buyer text, SellerCode text, BuyerCode text, SellerEdrpou text, BuyerEdrpou text, CreationDate datetime, TaxBillNumber text," +
                " TaxBillDate datetime, CorrectionNumber text, Weight double, Volume double, UKTZED text, NumericCreateDate int64, SellerBranchNumber text, BuyerBranchNumber text, DeclarationPeriod int, BuyerDeclarationPeriod int)");
            Db.Exec(binary, "CREATE TABLE Reports(Id INTEGER, FileData BLOB)");
            var reports = Reports011();
            for (int i = 0; i < reports.Length; i++)
            {
                // Report i and its binary row share the Id i + 1, and that shared Id is the only
                // link between the two files.
                Db.Exec(db.User, "INSERT INTO Reports VALUES (?,?,?)", i + 1, reports[i].name, reports[i].type);
                Db.Exec(binary, "INSERT INTO Reports VALUES (?,?)", i + 1, reports[i].file);
            }

            Assert.Equal(0, Parts.Execute("011", db.UserMdb).Item1);

            Assert.Equal(Expected011, Rows(Db.Rows(db.User, $"SELECT {TaxBillColumns} FROM TaxBills ORDER BY FileName")));
        }

        [Fact]
        public void U011_ExecuteConnect_inserts_tax_bills_on_postgresql()
        {
            using var pg = new Pg();
            pg.Exec("CREATE TABLE \"Reports\"(\"Id\" bigint, \"FileName\" text, \"FileData\" bytea, \"ReportTypeId\" int);" +
                "CREATE TABLE \"TaxBills\"(\"Id\" serial, \"FileName\" text, \"Number\" text, \"Seller\" text, \"Buyer\" text, \"SellerCode\" text, \"BuyerCode\" text, \"SellerEdrpou\" text, \"BuyerEdrpou\" text, \"CreationDate\" timestamp," +
                " \"TaxBillNumber\" text, \"TaxBillDate\" timestamp, \"CorrectionNumber\" text, \"Weight\" numeric, \"Volume\" numeric, \"UKTZED\" text, \"NumericCreateDate\" int, \"SellerBranchNumber\" text, \"BuyerBranchNumber\" text, \"DeclarationPeriod\" int, \"BuyerDeclarationPeriod\" int)");
            var reports = Reports011();
            // The id is cast to long to match the bigint Id column.
            for (int i = 0; i < reports.Length; i++)
                pg.Exec("INSERT INTO \"Reports\" VALUES ($1,$2,$3,$4)", (long)i + 1, reports[i].name, reports[i].file, reports[i].type);

            var result = Parts.ExecuteConnect("011", pg.ConnectionString);

            Assert.Null(result.Item2);
            // PostgreSQL folds unquoted names to lower case, so each mixed-case column is quoted
            // to match the quoted names in CREATE TABLE.
            var columns = string.Join(", ", TaxBillColumns.Split(", ").Select(c => $"\"{c}\""));
            Assert.Equal(Expected011, Rows(pg.Rows($"SELECT {columns} FROM \"TaxBills\" ORDER BY \"FileName\"")));
        }

        [Fact]
        public void U012_ExecuteConnect_renames_duplicates_and_adds_the_unique_constraint_on_postgresql()
        {
            using var pg = new Pg();
            pg.Exec("CREATE TABLE \"Reports\"(\"Id\" bigint, \"FileNameWithoutExt\" text, \"PeriodYear\" int);" +
                "INSERT INTO \"Reports\" VALUES (1,'A',2019),(2,'A',2019),(3,'A',2020),(4,'B',2019)");

            var result = Parts.ExecuteConnect("012", pg.ConnectionString);

            Assert.Null(result.Item2);
            var names = pg.Rows("SELECT \"FileNameWithoutExt\" FROM \"Reports\" ORDER BY \"Id\"").Select(r => (string)r[0]).ToArray();
            // Rows 3 and 4 keep their names because A of 2020 and B of 2019 are already unique in
            // their year.
            Assert.Equal(new[] { "A", "B" }, names.Skip(2));
            // Of the two 2019 rows named A, one keeps A and the other becomes A_2; the test does
            // not fix which row gets which name.
            Assert.Equal(new[] { "A", "A_2" }, names.Take(2).OrderBy(n => n));
            // A second B for 2019 must fail, which shows that the added constraint covers both
            // name and year.
            Assert.ThrowsAny<Npgsql.PostgresException>(() => pg.Exec("INSERT INTO \"Reports\" VALUES (5,'B',2019)"));
        }
    }
}
