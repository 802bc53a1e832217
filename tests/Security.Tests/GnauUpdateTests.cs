/*
 * Seeds SQLite copies of the department and organisation tables from the part's own _renew and
 * _remove data, runs the part, then checks the table size and each seeded row. A stale row for the
 * first renewed department is always seeded. Optional rows cover a department kept by AutoUpdate =
 * 0, one to be removed, and one with a NULL Edrpou.
 */
using System;
using System.Linq;
using Xunit;

namespace Security.Tests
{
    // The GNAU department updaters: one path, each part with its own data (the part's _renew and _remove);
    // afterwards the table holds exactly the part's departments (their count from the parts' list).
    // A removed department's organisations are released by its Edrpou ("E") or by its ID ("I"; null: the part
    // removes none); an organisation of a department with AutoUpdate = 0 is re-pointed to the new Edrpou, though
    // the department is kept. A department row without Edrpou is updated, not inserted again.
    public class GnauUpdateTests
    {
        /// <summary>
        /// Organizations link to a department both by InspectionId (the department ID) and by
        /// GnauEdrpou, and the tests check both columns after the update.
        /// </summary>
        public const string Schema =
            "CREATE TABLE GNAUDepartments(ID integer primary key, C_REG int, C_RAJ int, T_STI int, C_STI text(10), NAME_STI text, NAME_RAJ text, Edrpou text(10), Address text, AutoUpdate boolean default 1);" +
            "CREATE TABLE Organizations(Id integer primary key, InspectionId int64 null, GnauEdrpou text null);";

        /// <summary>
        /// The columns are: part number, whether the tables live in user.mdb (true) or user,
        /// whether the part has a frozen department at renew index 2, how a removed department's
        /// organisations are released, and the expected department count afterwards.
        /// </summary>
        [Theory]
        [InlineData("001", false, false, null, 67)]
        [InlineData("002", true, false, null, 8)]
        [InlineData("003", true, false, null, 24)]
        [InlineData("004", false, true, null, 20)]
        [InlineData("005", false, true, null, 35)]
        [InlineData("006", false, true, null, 35)]
        [InlineData("007", false, true, null, 31)]
        [InlineData("014", false, true, null, 28)]
        [InlineData("019", false, true, null, 29)]
        [InlineData("020", true, false, null, 73)]
        [InlineData("023", true, false, null, 17)]
        [InlineData("024", false, true, null, 43)]
        [InlineData("027", false, false, null, 7)]
        [InlineData("029", false, true, null, 4)]
        [InlineData("030", false, true, null, 25)]
        [InlineData("031", false, true, null, 18)]
        [InlineData("032", false, true, null, 22)]
        [InlineData("033", false, true, null, 26)]
        [InlineData("034", false, true, null, 8)]
        [InlineData("035", false, false, null, 16)]
        [InlineData("036", false, true, null, 8)]
        [InlineData("037", false, true, "I", 11)]
        [InlineData("039", false, false, "E", 1)]
        [InlineData("055", true, false, null, 17)]
        [InlineData("056", true, false, null, 11)]
        public void Update_renews_inserts_and_removes_departments(string part, bool jet, bool autoUpdate, string releaseBy, int departments)
        {
            using var db = new Db();
            // The tables go into the chosen file, while the part is always given the user.mdb
            // path.
            var file = jet ? db.UserMdb : db.User;
            var renew = ((Array)Parts.Field(part, "_renew")).Cast<dynamic>().ToArray();
            var remove = ((Array)Parts.Field(part, "_remove")).Cast<dynamic>().ToArray();
            // present is renew[0]; absent is renew[1] when there is one; frozen is renew[2] only
            // in AutoUpdate cases; removed is the first _remove entry or null.
            dynamic present = renew[0], absent = renew.Length > 1 ? renew[1] : null, frozen = autoUpdate ? renew[2] : null, removed = remove.FirstOrDefault();
            // The last renew entry counts as the blank one only when the array is longer than the
            // entries used above: more than three with AutoUpdate, more than two without.
            dynamic blank = renew.Length > (autoUpdate ? 3 : 2) ? renew[renew.Length - 1] : null;
            Db.Exec(file, Schema);
            // ID 100 has present's C_REG and C_RAJ but stale values, so the part has to update it
            // in place instead of adding a row.
            Db.Exec(file, "INSERT INTO GNAUDepartments VALUES (100,?,?,0,'x','old','old','OLD','old',1)", present.C_REG, present.C_RAJ);
            // Organisation 9 points at a department that does not exist, so it must come through
            // untouched.
            Db.Exec(file, "INSERT INTO Organizations VALUES (1,100,'OLD'),(9,777,'OTHER')");
            if (frozen != null)
            {
                Db.Exec(file, "INSERT INTO GNAUDepartments VALUES (102,?,?,0,'x','keep','keep','KEEP','keep',0)", frozen.C_REG, frozen.C_RAJ);
                Db.Exec(file, "INSERT INTO Organizations VALUES (2,102,'KEEP')");
            }
            if (removed != null)
            {
                Db.Exec(file, "INSERT INTO GNAUDepartments VALUES (103,?,?,0,'x','gone','gone','GONE','gone',1)", removed.C_REG, removed.C_RAJ);
                Db.Exec(file, "INSERT INTO Organizations VALUES (3,103,'GONE'),(4,103,'STALE')");
            }
            if (blank != null)
                Db.Exec(file, "INSERT INTO GNAUDepartments VALUES (104,?,?,0,'x','blank','blank',NULL,'blank',1)", blank.C_REG, blank.C_RAJ);

            // On success Item1 is expected to be 0 and Item2 null.
            var result = Parts.Execute(part, db.UserMdb);

            Assert.Null(result.Item2);
            Assert.Equal(0, result.Item1);
            // SQLite returns COUNT(*) as a long, hence the cast.
            Assert.Equal((long)departments, Db.Scalar(file, "SELECT COUNT(*) FROM GNAUDepartments"));
            Assert.Equal(new object[] { present.Edrpou, present.NAME_STI, present.Address },
                Db.Rows(file, "SELECT Edrpou, NAME_STI, Address FROM GNAUDepartments WHERE ID=100").Single());
            Assert.Equal(present.Edrpou, Db.Scalar(file, "SELECT GnauEdrpou FROM Organizations WHERE Id=1"));
            Assert.Equal("OTHER", Db.Scalar(file, "SELECT GnauEdrpou FROM Organizations WHERE Id=9"));
            if (absent != null)
                Assert.Equal(new object[] { absent.Edrpou, absent.NAME_STI, absent.C_STI },
                    Db.Rows(file, $"SELECT Edrpou, NAME_STI, C_STI FROM GNAUDepartments WHERE C_REG={absent.C_REG} AND C_RAJ={absent.C_RAJ}").Single());
            if (blank != null)
                Assert.Equal(new object[] { 104L, blank.Edrpou, blank.NAME_STI },
                    Db.Rows(file, $"SELECT ID, Edrpou, NAME_STI FROM GNAUDepartments WHERE C_REG={blank.C_REG} AND C_RAJ={blank.C_RAJ}").Single());
            // The frozen department keeps its old name and its organisation keeps InspectionId
            // 102, but GnauEdrpou follows the renewed Edrpou.
            if (frozen != null)
            {
                Assert.Equal("keep", Db.Scalar(file, "SELECT NAME_STI FROM GNAUDepartments WHERE ID=102"));
                Assert.Equal(new object[] { 102L, frozen.Edrpou }, Db.Rows(file, "SELECT InspectionId, GnauEdrpou FROM Organizations WHERE Id=2").Single());
            }
            if (removed != null)
            {
                Assert.Empty(Db.Rows(file, $"SELECT * FROM GNAUDepartments WHERE C_REG={removed.C_REG} AND C_RAJ={removed.C_RAJ}"));
                Assert.Equal(new object[] { DBNull.Value, DBNull.Value }, Db.Rows(file, "SELECT InspectionId, GnauEdrpou FROM Organizations WHERE Id=3").Single());
                // Organisation 4's Edrpou does not match the removed department, so releasing by
                // Edrpou leaves it pointing at 103; releasing by ID clears it like organisation 3.
                Assert.Equal(releaseBy == "E" ? new object[] { 103L, "STALE" } : new object[] { DBNull.Value, DBNull.Value },
                    Db.Rows(file, "SELECT InspectionId, GnauEdrpou FROM Organizations WHERE Id=4").Single());
            }
        }
    }
}
