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
            Db.Exec(db.UserMdb, "CREATE TABLE Reports(Id int, FileName text, FileNameWithoutExt text); INSERT INTO Reports VALUES (1,'j1201010.xml',NULL),(2,'Report.Part.XML',NULL),(3,'',NULL)");

            Assert.Equal(0, Parts.Execute("008", db.UserMdb).Item1);

            Assert.Equal(new object[] { "J1201010", "REPORT.PART", DBNull.Value },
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
            Assert.Contains(names.Take(2), n => n == "A_1" || n == "A_2");
            Assert.Throws<System.Data.SQLite.SQLiteException>(() => Db.Exec(db.User, "INSERT INTO Reports VALUES (5,'B',2019)"));
        }

        [Fact]
        public void U016_creates_addresses_from_mail_addresses()
        {
            using var db = new Db();
            Db.Exec(db.UserMdb, "CREATE TABLE Organizations(Id int, MailAddress text); CREATE TABLE ADDRESS(Id integer primary key, OrganizationId int, Description text);" +
                "INSERT INTO Organizations VALUES (1,'Kyiv, 1'),(2,''),(3,NULL),(4,'Lviv, 2')");

            Assert.Equal(0, Parts.Execute("016", db.UserMdb).Item1);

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
            Assert.Throws<System.Data.SQLite.SQLiteException>(() => Db.Exec(db.UserMdb, "INSERT INTO UserReadOnlyDictionary VALUES ('acc')"));
        }
    }
}
