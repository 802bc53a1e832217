/*
 * Each test builds only the tables that one update touches, runs the update through Parts.Execute
 * and expects 0. It then checks the rows that remain, which shows how the update treats
 * duplicates, nulls and empty values.
 */
using System;
using System.Linq;
using Xunit;

namespace Security.Tests
{
    // The updates that are not GNAU department lists, each on a DB made as the part expects it.
    public class UpdateTests
    {
        [Fact]
        public void U008_fills_upper_cased_file_name_without_extension()
        {
            using var db = new Db();
            Db.Exec(db.UserMdb, "CREATE TABLE Reports(Id int, FileName text, FileNameWithoutExt text); INSERT INTO Reports VALUES (1,'j1201010.xml',NULL),(2,'Report.Part.XML',NULL),(3,'',NULL),(4,NULL,NULL)");

            Assert.Equal(0, Parts.Execute("008", db.UserMdb).Item1);

            // Only the last extension is cut and the rest is upper-cased, so Report.Part.XML gives
            // REPORT.PART; an empty and a null file name both stay null.
            Assert.Equal(new object[] { "J1201010", "REPORT.PART", DBNull.Value, DBNull.Value },
                Db.Rows(db.UserMdb, "SELECT FileNameWithoutExt FROM Reports ORDER BY Id").Select(r => r[0]));
        }

        [Fact]
        public void U012_renames_duplicate_names_of_a_year_and_makes_them_unique()
        {
            using var db = new Db();
            Db.Exec(db.User, "CREATE TABLE Reports(Id integer primary key, FileNameWithoutExt text, PeriodYear int);" +
                "INSERT INTO Reports VALUES (1,'A',2019),(2,'A',2019),(3,'A',2020),(4,'B',2019)");

            Assert.Equal(0, Parts.Execute("012", db.UserMdb).Item1);

            var names = Db.Rows(db.User, "SELECT FileNameWithoutExt FROM Reports ORDER BY Id").Select(r => (string)r[0]).ToArray();
            Assert.Equal("A", names[2]);
            Assert.Equal("B", names[3]);
            Assert.Contains("A", names.Take(2));
            // Which duplicate keeps A is not fixed, and the other may become A_1 or A_2.
            Assert.Contains(names.Take(2), n => n == "A_1" || n == "A_2");
            // Inserting a second B for 2019 fails, so the update leaves a unique rule on name and
            // year.
            Assert.Throws<System.Data.SQLite.SQLiteException>(() => Db.Exec(db.User, "INSERT INTO Reports VALUES (5,'B',2019)"));
        }

        [Fact]
        public void U016_creates_addresses_from_mail_addresses()
        {
            using var db = new Db();
            Db.Exec(db.UserMdb, "CREATE TABLE Organizations(Id int, MailAddress text); CREATE TABLE ADDRESS(Id integer primary key, OrganizationId int, Description text);" +
                "INSERT INTO Organizations VALUES (1,'Kyiv, 1'),(2,''),(3,NULL),(4,'Lviv, 2')");

            Assert.Equal(0, Parts.Execute("016", db.UserMdb).Item1);

            // Empty and null mail addresses create no address row; the others are copied as they
            // are, with their organization id.
            Assert.Equal(new[] { "1:Kyiv, 1", "4:Lviv, 2" },
                Db.Rows(db.UserMdb, "SELECT OrganizationId, Description FROM ADDRESS ORDER BY OrganizationId").Select(r => $"{r[0]}:{r[1]}"));
        }

        [Fact]
        public void U017_creates_the_read_only_dictionary_table()
        {
            using var db = new Db();
            Db.Exec(db.UserMdb, "CREATE TABLE Other(Id int)");

            Assert.Equal(0, Parts.Execute("017", db.UserMdb).Item1);

            Db.Exec(db.UserMdb, "INSERT INTO UserReadOnlyDictionary VALUES ('acc')");
            // The second insert of the same value fails, so the column of the new table is unique.
            Assert.Throws<System.Data.SQLite.SQLiteException>(() => Db.Exec(db.UserMdb, "INSERT INTO UserReadOnlyDictionary VALUES ('acc')"));
        }

        [Fact]
        public void U053_merges_duplicate_contragents()
        {
            using var db = new Db();
            Db.Exec(db.User, "CREATE TABLE Contragents(Id integer primary key, UsedProgram text, Code text, Name text, IdentificationTaxNumber text, CertificateNumber text, PhoneNumber text, MailAddress text," +
                " MainOfficeName text, BranchNumber text, DirectorName text, AggrementNumber text, IsBranch boolean, AggrementDate datetime, PdvStartDate datetime, PdvEndDate datetime, PdvCheckDate datetime);" +
                "CREATE TABLE Address(Id int, ContragentId int); CREATE TABLE Driver(Id int, ContragentId int); CREATE TABLE ContragentCertificates(Id int, ContragentId int);" +
                "INSERT INTO Contragents(Id, Code, IdentificationTaxNumber, Name, PhoneNumber, IsBranch) VALUES (1,'123','ITN','First',NULL,0);" +
                "INSERT INTO Contragents(Id, Code, IdentificationTaxNumber, Name, PhoneNumber, MailAddress, IsBranch, PdvStartDate) VALUES (2,'123','ITN','Second','+380','a@b.ua',0,'2019-05-01 00:00:00');" +
                "INSERT INTO Contragents(Id, Code, IdentificationTaxNumber, Name, MailAddress, DirectorName, IsBranch) VALUES (3,'123','ITN',NULL,'c@d.ua','Director',0);" +
                "INSERT INTO Contragents(Id, Code, IdentificationTaxNumber, Name, IsBranch) VALUES (4,'999','ITN2','Other',0);" +
                "INSERT INTO Address VALUES (1,2),(2,4); INSERT INTO Driver VALUES (1,3); INSERT INTO ContragentCertificates VALUES (1,2),(2,1)");

            Assert.Equal(0, Parts.Execute("053", db.UserMdb).Item1);

            Assert.Equal(new[] { "1|First|+380|a@b.ua|Director|2019-05-01", "4|Other||||" },
                Db.Rows(db.User, "SELECT Id, Name, PhoneNumber, MailAddress, DirectorName, date(PdvStartDate) FROM Contragents ORDER BY Id").Select(r => string.Join("|", r)));
            // Address, Driver and certificate rows that pointed at 2 or 3 now point at 1, while
            // Address row 2 keeps 4.
            Assert.Equal(new[] { "1:1", "2:4" }, Db.Rows(db.User, "SELECT Id, ContragentId FROM Address ORDER BY Id").Select(r => $"{r[0]}:{r[1]}"));
            Assert.Equal(1, Db.Scalar(db.User, "SELECT ContragentId FROM Driver"));
            // Both certificates end up on contragent 1, including the one moved from 2, and
            // neither is dropped.
            Assert.Equal(new object[] { 1, 1 }, Db.Rows(db.User, "SELECT ContragentId FROM ContragentCertificates").Select(r => r[0]));
        }

        [Fact]
        public void U054_redirects_profession_ids_of_employees()
        {
            using var db = new Db();
            Db.Exec(db.User, "CREATE TABLE Employees(Id integer primary key, ProfessionId integer); INSERT INTO Employees VALUES (1,8),(2,9),(3,3),(4,NULL),(5,8),(6,100),(7,1),(8,5)");

            // Traced: 8 becomes 4 (rows 1 and 5), 9 becomes 7, 1 becomes 5, and 5 becomes 2, while
            // row 7 stops at 5; 3, null and 100 are left as they are.
            Assert.Equal(0, Parts.Execute("054", db.UserMdb).Item1);

            // 1 goes to 5 and 5 to 2: each row moves once.
            Assert.Equal(new object[] { 4L, 7L, 3L, DBNull.Value, 4L, 100L, 5L, 2L }, Db.Rows(db.User, "SELECT ProfessionId FROM Employees ORDER BY Id").Select(r => r[0]));
        }
    }
}
