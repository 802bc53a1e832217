/*
 * Builds the tables each numbered Jet update touches in a SQLite user.mdb, runs the update through
 * Parts.Execute and compares the rows afterwards. Each test expects result code 0 and checks only
 * the columns its update changes.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace Security.Tests
{
    // The Jet updates of tax bills, indexes, hashes and certificates (041, 045, 046, 050, 057, 058).
    public class JetUpdateTests
    {
        [Fact]
        public void U041_fills_declaration_periods_of_tax_bills()
        {
            using var db = new Db();
            Db.Exec(db.UserMdb, "CREATE TABLE Reports(OrganizationId int, PeriodMonth int, PeriodYear int, PeriodType int, ReportTypeId int, StateByTickets int, ProcessedStatus int, SendDate datetime, BuyerOrgId int, FileName text);" +
                "CREATE TABLE TaxBills(Id int, FileName text, CreationDate datetime, DeclarationPeriod int, BuyerDeclarationPeriod int);" +
                // declarations: org 1 quarterly (I quarter 2018), org 2 monthly (February 2018)
                "INSERT INTO Reports VALUES (1,3,2018,2,7,1,0,NULL,NULL,'D1'),(2,2,2018,1,7,1,0,NULL,NULL,'D2');" +
                "INSERT INTO Reports VALUES (1,0,0,0,93,1,0,'2018-02-10 00:00:00',2,'A.xml'),(3,0,0,0,93,1,0,'2018-02-10 00:00:00',NULL,'B.xml'),(1,0,0,0,325,0,8,'2018-03-20 00:00:00',NULL,'C.xml');" +
                "INSERT INTO TaxBills VALUES (10,'A.xml','2018-02-05 00:00:00',0,0),(11,'B.xml','2018-02-05 00:00:00',0,0),(12,'C.xml','2018-03-02 00:00:00',0,0)");

            Assert.Equal(0, Parts.Execute("041", db.UserMdb).Item1);

            // A period packs the period code into the high 16 bits and the year into the low ones.
            // February 2018 is (2 << 16) + 2018 = 133090, and the quarter value is (15 << 16) +
            // 2018 = 985058.
            int quarter1 = (15 << 16) + 2018, february = (2 << 16) + 2018;
            // Bill 10 gets organisation 1's quarterly period and its buyer's monthly one. Bill 11
            // belongs to organisation 3, which has no declaration, so both stay 0. Bill 12 has no
            // buyer, so only its own period is filled.
            Assert.Equal(new[] { $"10:{quarter1}:{february}", "11:0:0", $"12:{quarter1}:0" },
                Db.Rows(db.UserMdb, "SELECT Id, DeclarationPeriod, BuyerDeclarationPeriod FROM TaxBills ORDER BY Id").Select(r => $"{r[0]}:{r[1]}:{r[2]}"));
        }

        [Fact]
        public void U045_links_corrections_to_their_tax_bills()
        {
            using var db = new Db();
            Db.Exec(db.UserMdb, "CREATE TABLE TaxBills(Id int, FileName text, CreationDate datetime, Number text, TaxBillNumber text, TaxBillDate datetime);" +
                "CREATE TABLE Reports(FileName text, OrganizationId int, BuyerOrgId int); CREATE TABLE AZRelations(Id1 int, Id2 int, Type int);" +
                "INSERT INTO TaxBills VALUES (6,'J1201009_6.xml','2018-01-10 00:00:00','5',NULL,NULL),(1,'J1201009_1.xml','2018-01-10 00:00:00','5',NULL,NULL),(2,'J1201209_2.xml','2018-02-01 00:00:00','1','5','2018-01-10 00:00:00')," +
                "(3,'J1201209_3.xml','2018-02-01 00:00:00','2','7','2018-01-10 00:00:00'),(4,'J1201009_4.xml','2018-01-11 00:00:00','7',NULL,NULL);" +
                "INSERT INTO Reports VALUES ('J1201009_6.xml',3,2),('J1201009_1.xml',1,2),('J1201209_2.xml',1,2),('J1201209_3.xml',1,2),('J1201009_4.xml',1,2)");

            Assert.Equal(0, Parts.Execute("045", db.UserMdb).Item1);

            // 2 corrects bill 1 (number 5, same date; bill 6 is another organisation's); 3 names number 7, whose bill 4 has another date
            Assert.Equal(new[] { "2:1:1" }, Db.Rows(db.UserMdb, "SELECT Id1, Id2, Type FROM AZRelations").Select(r => $"{r[0]}:{r[1]}:{r[2]}"));
        }

        [Fact]
        public void U046_fills_numeric_creation_dates()
        {
            using var db = new Db();
            Db.Exec(db.UserMdb, "CREATE TABLE TaxBills(Id int, CreationDate datetime, NumericCreateDate int);" +
                "INSERT INTO TaxBills VALUES (1,'2018-02-05 00:00:00',NULL),(2,'2016-12-31 10:00:00',NULL),(3,NULL,NULL)");

            Assert.Equal(0, Parts.Execute("046", db.UserMdb).Item1);

            // The expected value is year × 400 plus the day of the year. 5 February 2018 gives
            // 2018 × 400 + 36 = 807236, 31 December 2016 is day 366 of a leap year, and a NULL
            // date gives 0.
            Assert.Equal(new object[] { 2018 * 400 + 36, 2016 * 400 + 366, 0 },
                Db.Rows(db.UserMdb, "SELECT NumericCreateDate FROM TaxBills ORDER BY Id").Select(r => r[0]));
        }

        [Fact]
        public void U050_drops_the_organization_role_index_of_persons()
        {
            using var db = new Db();
            Db.Exec(db.UserMdb, "CREATE TABLE Persons(Id int, OrganizationId int, Role int); CREATE INDEX IX_OrganizationRole ON Persons(OrganizationId, Role); CREATE INDEX IX_Role ON Persons(Role)");

            Assert.Equal(0, Parts.Execute("050", db.UserMdb).Item1);

            // Listing only index names shows that the update dropped one index and kept IX_Role.
            Assert.Equal(new object[] { "IX_Role" }, Db.Rows(db.UserMdb, "SELECT name FROM sqlite_master WHERE type='index'").Select(r => r[0]));
        }

        [Fact]
        public void U057_stores_sha1_hashes_of_ticket_and_message_files()
        {
            using var db = new Db();
            Db.Exec(db.UserMdb, "CREATE TABLE Tickets(Id int, FileData blob, Hash text); CREATE TABLE Messages(ID int, FileData blob, Hash text)");
            Db.Exec(db.UserMdb, "INSERT INTO Tickets VALUES (1,?,NULL),(2,NULL,NULL)", new byte[] { 1, 2, 3 });
            Db.Exec(db.UserMdb, "INSERT INTO Messages VALUES (7,?,NULL)", new byte[] { 0xFF });

            Assert.Equal(0, Parts.Execute("057", db.UserMdb).Item1);

            // Hashes are stored as uppercase hex, as Convert.ToHexString writes them; a ticket
            // without FileData keeps a NULL hash.
            Assert.Equal(new object[] { Convert.ToHexString(SHA1.HashData(new byte[] { 1, 2, 3 })), DBNull.Value },
                Db.Rows(db.UserMdb, "SELECT Hash FROM Tickets ORDER BY Id").Select(r => r[0]));
            Assert.Equal(Convert.ToHexString(SHA1.HashData(new byte[] { 0xFF })), Db.Scalar(db.UserMdb, "SELECT Hash FROM Messages"));
        }

        [Fact]
        public void U058_sets_certificate_expiry_dates()
        {
            using var db = new Db();
            // Builds self-signed certificates valid from 2020 to June of 2020 + years, so the two
            // rows get different expiry dates.
            byte[] Certificate(int years)
            {
                using var key = RSA.Create(1024);
                var request = new CertificateRequest("CN=Contragent", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                return request.CreateSelfSigned(new DateTimeOffset(2020, 1, 1, 0, 0, 0, TimeSpan.Zero), new DateTimeOffset(2020 + years, 6, 1, 12, 30, 0, TimeSpan.Zero)).RawData;
            }
            byte[] first = Certificate(1), second = Certificate(2);
            Db.Exec(db.UserMdb, "CREATE TABLE ContragentCertificates(ID int, CertificateData blob, ExpiredDate datetime)");
            // Row 2 already has a date that must be overwritten; row 3 holds bytes that are not a
            // certificate.
            Db.Exec(db.UserMdb, "INSERT INTO ContragentCertificates VALUES (1,?,NULL),(2,?,'2000-01-01 00:00:00'),(3,?,'2000-01-01 00:00:00')", first, second, new byte[] { 1, 2 });

            Assert.Equal(0, Parts.Execute("058", db.UserMdb).Item1);

            var dates = Db.Rows(db.UserMdb, "SELECT ExpiredDate FROM ContragentCertificates ORDER BY ID").Select(r => r[0]).ToArray();
            // The stored date has to equal NotAfter as X509Certificate2 reports it.
            Assert.Equal(new X509Certificate2(first).NotAfter, dates[0]);
            Assert.Equal(new X509Certificate2(second).NotAfter, dates[1]);
            // The row whose data is not a certificate keeps its old date.
            Assert.Equal(new DateTime(2000, 1, 1), dates[2]);
        }
    }
}
