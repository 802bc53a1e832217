/*
 * Each case puts three rows in GNAUDepartments, runs the part on db.UserMdb and checks which rows
 * got agreement data from the part's _renew entries. Row 1 matches renew[0] and allows updates.
 * Row 2 matches renew[1] but has AutoUpdate 0. Row 3 (77/77) matches no entry and must stay empty.
 */
using System;
using System.Linq;
using Xunit;

namespace Security.Tests
{
    // 013 and 028 set the agreement columns of GNAUDepartments by C_REG/C_RAJ.
    public class AgreementUpdateTests
    {
        [Theory]
        [InlineData("013", true)]
        [InlineData("028", false)]
        public void Update_sets_agreements_of_listed_departments(string part, bool autoUpdate)
        {
            using var db = new Db();
            // Entries without an AgreementNumber are dropped, and the rows use the first two that
            // are left, so the part needs at least two such entries.
            var renew = ((Array)Parts.Field(part, "_renew")).Cast<dynamic>().Where(d => d.AgreementNumber != null).ToArray();
            Db.Exec(db.User, "CREATE TABLE GNAUDepartments(ID integer primary key, C_REG int, C_RAJ int, AgreementDate text, AgreementName text, AgreementNumber text, AgreementUrl text, AgreementEdrpou text, AutoUpdate boolean default 1)");
            Db.Exec(db.User, "INSERT INTO GNAUDepartments(ID, C_REG, C_RAJ, AutoUpdate) VALUES (1,?,?,1),(2,?,?,0),(3,77,77,1)",
                renew[0].C_REG, renew[0].C_RAJ, renew[1].C_REG, renew[1].C_RAJ);

            var result = Parts.Execute(part, db.UserMdb);

            Assert.Equal(0, result.Item1);
            Assert.Equal(new object[] { renew[0].AgreementDate, renew[0].AgreementName, renew[0].AgreementNumber, renew[0].AgreementUrl },
                Db.Rows(db.User, "SELECT AgreementDate, AgreementName, AgreementNumber, AgreementUrl FROM GNAUDepartments WHERE ID=1").Single());
            // With autoUpdate true, the part must honour AutoUpdate 0 and leave row 2 empty; with
            // false, it fills row 2 anyway.
            Assert.Equal(autoUpdate ? DBNull.Value : renew[1].AgreementNumber, Db.Scalar(db.User, "SELECT AgreementNumber FROM GNAUDepartments WHERE ID=2"));
            Assert.Equal(DBNull.Value, Db.Scalar(db.User, "SELECT AgreementNumber FROM GNAUDepartments WHERE ID=3"));
            if (part == "013")
                Assert.Equal(renew[0].AgreementEdrpou, Db.Scalar(db.User, "SELECT AgreementEdrpou FROM GNAUDepartments WHERE ID=1"));
        }
    }
}
