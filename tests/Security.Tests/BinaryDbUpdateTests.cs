/*
 * Each test creates in db.UserMdb the tables a part reads, stores report or ticket files as blobs
 * under the same Id in db.BinaryDb, runs the part and compares what it wrote back. WithBinary
 * creates the two blob tables. The seeded rows are chosen so that some must change and others, by
 * report type or data, must stay as they were.
 */
using System;
using System.Linq;
using System.Text;
using Xunit;

namespace Security.Tests
{
    // Jet updates that read report files from binary.db (opened with a password through the codec stand-in).
    public class BinaryDbUpdateTests
    {
        static Db WithBinary()
        {
            var db = new Db();
            Db.Exec(db.BinaryDb, "CREATE TABLE Reports(Id INTEGER, FileData BLOB); CREATE TABLE Tickets(Id INTEGER, ProcessedData BLOB)");
            return db;
        }

        [Fact]
        public void U042_fills_request_dates_from_the_report_files()
        {
            using var db = WithBinary();
            Db.Exec(db.UserMdb, "CREATE TABLE Reports(Id int, ReportTypeId int, RequestDate datetime); INSERT INTO Reports VALUES (1,426,NULL),(2,1288,NULL),(3,93,NULL),(4,427,NULL)");
            var request = Parts.Data("F1360102.xml");
            // Rows 1 and 2 (types 426 and 1288) and row 3 (type 93) share one file, so only its
            // type keeps row 3 unchanged; row 4 has type 427 and another file.
            Db.Exec(db.BinaryDb, "INSERT INTO Reports VALUES (1,?),(2,?),(3,?),(4,?)", request, request, request, Parts.Data("J1201010.xml"));

            Assert.Equal(0, Parts.Execute("042", db.UserMdb).Item1);

            Assert.Equal(new object[] { new DateTime(2018, 3, 20), new DateTime(2018, 3, 20), DBNull.Value, DBNull.Value },
                Db.Rows(db.UserMdb, "SELECT RequestDate FROM Reports ORDER BY Id").Select(r => r[0]));
        }

        [Fact]
        public void U047_marks_tax_bills_whose_registration_was_stopped()
        {
            using var db = WithBinary();
            Db.Exec(db.UserMdb, "CREATE TABLE Reports(Id int, ReportTypeId int, RegisterDate datetime, StateByTickets int, IsStoppedTaxBill boolean, FileName text);" +
                "CREATE TABLE Tickets(Id int, ReportId int, TicketType int); CREATE TABLE TaxBills(FileName text, DeclarationPeriod int, BuyerDeclarationPeriod int);" +
                "INSERT INTO Reports VALUES (1,93,'2018-01-10 00:00:00',1,0,'A.xml'),(2,93,'2018-01-10 00:00:00',1,0,'B.xml'),(3,93,'2017-01-10 00:00:00',1,0,'C.xml');" +
                "INSERT INTO Tickets VALUES (11,1,2),(12,2,2),(13,3,2);" +
                "INSERT INTO TaxBills VALUES ('A.xml',5,6),('B.xml',5,6),('C.xml',5,6)");
            // On .NET Core and later, code page 1251 can be got only after this provider is
            // registered.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var win1251 = Encoding.GetEncoding(1251);
            byte[] stopped = win1251.GetBytes("Квитанція №2. РЕЄСТРАЦІЯ ЗУПИНЕНА. Податкова накладна"), registered = win1251.GetBytes("Квитанція №2. Документ зареєстровано");
            // Tickets 11 and 13, of reports 1 and 3, carry the stopped text; those two reports
            // differ only in RegisterDate and file name.
            Db.Exec(db.BinaryDb, "INSERT INTO Tickets VALUES (11,?),(12,?),(13,?)", stopped, registered, stopped);

            Assert.Equal(0, Parts.Execute("047", db.UserMdb).Item1);

            // Only report 1, dated 2018, is marked stopped and moved to state 2; report 3, dated
            // 2017, keeps its values despite the same ticket text.
            Assert.Equal(new[] { "1:1:2", "2:0:1", "3:0:1" }, Db.Rows(db.UserMdb, "SELECT Id, IsStoppedTaxBill, StateByTickets FROM Reports ORDER BY Id").Select(r => $"{r[0]}:{Convert.ToInt32(r[1])}:{r[2]}"));
            // The stopped bill's periods are set to 0; the others keep 5 and 6.
            Assert.Equal(new[] { "A.xml:0:0", "B.xml:5:6", "C.xml:5:6" }, Db.Rows(db.UserMdb, "SELECT * FROM TaxBills ORDER BY FileName").Select(r => $"{r[0]}:{r[1]}:{r[2]}"));
        }

        [Fact]
        public void U049_fills_sums_and_vat_of_tax_bills_and_packing_lists()
        {
            using var db = WithBinary();
            Db.Exec(db.UserMdb, "CREATE TABLE Reports(Id int, ReportTypeId int, FileName text); CREATE TABLE TaxBills(FileName text, Sum double, Vat double, Vat7Percent double);" +
                "INSERT INTO Reports VALUES (1,93,'A.xml'),(2,325,'B.xml'),(3,426,'C.xml');" +
                "INSERT INTO TaxBills VALUES ('A.xml',0,0,0),('B.xml',0,0,0),('C.xml',0,0,0)");
            Db.Exec(db.BinaryDb, "INSERT INTO Reports VALUES (1,?),(2,?),(3,?)", Parts.Data("J1201010.xml"), Parts.Data("J1201012.xml"), Parts.Data("J1201010.xml"));

            Assert.Equal(0, Parts.Execute("049", db.UserMdb).Item1);

            // Types 93 and 325 take their sums from their files, while type 426, with the same
            // file as type 93, stays at 0; invariant formatting keeps the decimal point whatever
            // the culture.
            Assert.Equal(new[] { "A.xml:1200.5:200.08:0", "B.xml:197:20:3.5", "C.xml:0:0:0" },
                Db.Rows(db.UserMdb, "SELECT * FROM TaxBills ORDER BY FileName").Select(r => FormattableString.Invariant($"{r[0]}:{r[1]}:{r[2]}:{r[3]}")));
        }
    }
}
