/*
 * Runs part 035 both through RunUpdate.Program.Main with command-line arguments and through
 * Parts.Execute, first on a user DB built from GnauUpdateTests.Schema and then after that DB file
 * is deleted.
 */
using System.IO;
using Xunit;

namespace Security.Tests
{
    public class RunUpdateTests
    {
        [Fact]
        public void Runs_an_update_from_its_assembly_and_reports_a_missing_user_db()
        {
            using var db = new Db();
            Db.Exec(db.User, GnauUpdateTests.Schema);
            Assert.Equal(0, RunUpdate.Program.Main(new[] { Parts.Dll("035"), db.UserMdb, Path.Combine(db.Dir, "meta.mdb") }));
            Assert.Equal(16L, Db.Scalar(db.User, "SELECT COUNT(*) FROM GNAUDepartments"));

            // Once the file is gone, Execute is expected to return -1 with a
            // FileNotFoundException, and Main to exit with 1.
            File.Delete(db.User);
            var result = Parts.Execute("035", db.UserMdb);
            Assert.Equal(-1, result.Item1);
            Assert.IsType<FileNotFoundException>(result.Item2);
            Assert.Equal(1, RunUpdate.Program.Main(new[] { Parts.Dll("035"), db.UserMdb, Path.Combine(db.Dir, "meta.mdb") }));
        }
    }
}
