/*
 * Writes a fixed set of agreement details into rows of the GNAUDepartments table of a SQLite
 * database found next to a path the caller supplies. The constructor fills a read-only array of
 * DpiDepartment records. Execute works out the database path, stores it in a field and calls
 * UpdateData. UpdateData opens a connection through ConnectionHelper, starts one transaction and
 * runs one parameterized UPDATE per record, matched on the C_REG and C_RAJ pair. Execute must set
 * the path before GetUserConnection runs, and failures outside the per-record loop reach the
 * caller as a -1 result that carries the exception.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates
{
    /// <summary>
    /// Holds no state beyond the record array and the derived database path, so one instance can
    /// run Execute more than once. Each run writes the same values again, because the array is
    /// built once and only read afterwards. A second run against the same database therefore leaves
    /// the matched rows unchanged from the first. No rows are inserted or deleted here: a record
    /// whose key pair matches nothing in the table has no effect.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// The records to apply, built once in the constructor and never reassigned, since the
        /// field is readonly. UpdateData walks it in array order. The array's contents can still be
        /// changed in place by code inside the class, but none of the shown code does so. A null
        /// element is tolerated, because the loop skips it.
        /// </summary>
        readonly DpiDepartment[] _renew;
        /// <summary>
        /// Full path of the database file, set by Execute and read by GetUserConnection. It stays
        /// null until Execute has run, so calling UpdateData or GetUserConnection before Execute
        /// would pass null to ConnectionHelper.Open. Every Execute call recomputes it, so the last
        /// call decides which directory the connection targets.
        /// </summary>
        private string _userDbPath;

        /// <summary>
        /// Entry point. The result uses Item1 as a status code and Item2 as the error: 0 with null
        /// on success, -1 with the caught exception on failure. The update runs under a single try,
        /// so a failure while opening the connection, starting the transaction or committing it is
        /// reported this way rather than thrown. Failures of single records inside the loop are
        /// swallowed there and do not reach this method, so a 0 result does not prove that every
        /// record matched or was written.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");

            // Only UpdateData is guarded, so an exception here reaches the catch below and is
            // turned into the return value, never rethrown.
            try
            {
                // Depends on _userDbPath having been set on the line above, because
                // GetUserConnection reads it. Moving this call above the assignment would open a
                // connection with a stale or null path.
                UpdateData();
            }
            catch (Exception exception)
            {
                // The exception is handed back unchanged in Item2, together with -1 in Item1, so
                // the caller keeps the original type and message. When this path is taken, the
                // transaction inside UpdateData has been disposed without a commit, so no record
                // from this run is kept, including those whose update had already succeeded.
                return new Tuple<int, Exception>(-1, exception);
            }

            // Reached only when UpdateData returned without throwing. This includes the case where
            // some or all records matched no row or failed inside the loop, since those cases
            // raise nothing here.
            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Wraps ConnectionHelper.Open so the path field is read in one place. UpdateData calls
        /// BeginTransaction on the result straight away, which for a SQLiteConnection requires an
        /// open connection, so the helper is relied on to return it already opened.
        /// </summary>
        SQLiteConnection GetUserConnection()
        {
            // The caller owns the returned connection and must dispose it. UpdateData does so
            // through its using statement.
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// Applies the whole record array inside one transaction, reusing one prepared command
        /// whose parameter values change per record. The order is open connection, begin
        /// transaction, build command, loop, commit. The using blocks then dispose the command, the
        /// transaction and the connection in reverse order. A record that throws is skipped and the
        /// loop goes on, so the commit still covers all the others. An exception outside the loop
        /// leaves the method before Commit, and disposing the uncommitted transaction rolls back
        /// every update made so far.
        /// </summary>
        void UpdateData()
        {
            // The transaction is nested inside the connection's using, so it is disposed first. An
            // uncommitted transaction is rolled back while its connection is still open, before
            // the connection closes.
            using (var cn = GetUserConnection())
            using (var tr = cn.BeginTransaction())
            {
                // The command is created once, outside the loop. Its SQL text and parameter
                // collection are set up a single time, and only the parameter values change per
                // record.
                using (var cm = cn.CreateCommand())
                {
                    // Binds the command to the transaction opened above, so every UPDATE it runs
                    // is part of that one unit of work and becomes durable only at tr.Commit().
                    cm.Transaction = tr;
                    // The statement sets four text columns and matches on two integer keys. Both
                    // keys must match, so a record with C_REG 2 and C_RAJ 4 touches only rows that
                    // have exactly that pair. The trailing spaces inside the string pieces keep
                    // tokens apart after concatenation: without the space after @AgreementUrl the
                    // text would run into where as @AgreementUrlwhere, and the statement would
                    // fail to parse. Every placeholder name here must equal a name added to
                    // Parameters below, or the command throws when executed.
                    cm.CommandText = "update GNAUDepartments " +
                                     "set AgreementDate=@AgreementDate," +
                                     "AgreementName=@AgreementName," +
                                     "AgreementNumber=@AgreementNumber," +
                                     "AgreementUrl=@AgreementUrl " +
                                     "where C_REG=@C_REG " +
                                     "and C_RAJ=@C_RAJ";
                    // Parameters.Add returns the created parameter, and it is kept in a local so
                    // the loop can assign Value directly without looking it up by name. The
                    // DbType.String type means the record's value is passed as text, with no
                    // conversion or parsing.
                    var pAgreementDate = cm.Parameters.Add("@AgreementDate", DbType.String);
                    // Bound to @AgreementName in the SET clause. The names in the records include
                    // Cyrillic letters and apostrophes, which travel safely as parameter values
                    // because nothing is spliced into the SQL text.
                    var pAgreementName = cm.Parameters.Add("@AgreementName", DbType.String);
                    // Passed as text even though the record values consist of digits, so leading
                    // zeros or length are kept exactly as written in the record.
                    var pAgreementNumber = cm.Parameters.Add("@AgreementNumber", DbType.String);
                    // The fourth text column. Its value is copied from the record unchanged, like
                    // the other three.
                    var pAgreementUrl = cm.Parameters.Add("@AgreementUrl", DbType.String);
                    // The two key parameters are typed Int32 because the record's C_REG and C_RAJ
                    // are assigned integer literals. Together they form the WHERE match, which is
                    // why both are refreshed for every record before the statement runs.
                    var pCReg = cm.Parameters.Add("@C_REG", DbType.Int32);
                    // Second half of the key. A C_RAJ of 0, as in the last record of the array, is
                    // matched literally against rows whose C_RAJ is 0; it is not treated as a
                    // wildcard.
                    var pCRaj = cm.Parameters.Add("@C_RAJ", DbType.Int32);

                    // Records are applied in array order. The order matters only if two records
                    // share a key pair, since the later one would then overwrite the row the
                    // earlier one wrote, as both sit in the same transaction.
                    foreach (var d in _renew)
                    {
                        // A null element is skipped before any parameter is touched, so the loop
                        // does not throw a NullReferenceException for it and the remaining records
                        // still run.
                        if (d == null)
                        {
                            // Moves to the next record without running the command. The parameters
                            // keep the previous record's values, but they are not used again until
                            // the next non-null record overwrites all six of them.
                            continue;
                        }

                        // The per-record try confines a failure to one record. An exception while
                        // setting values or executing is caught and discarded, the loop goes on,
                        // and the transaction stays open for the rest. Whatever the failed record
                        // had already written is not undone on its own, while the successful
                        // records are committed together at the end.
                        try
                        {
                            // All six values are replaced before the command runs. Because
                            // parameters are bound by name, the order of these assignments makes
                            // no difference to the statement.
                            pCReg.Value = d.C_REG;
                            // Example: for the first record in the array this sets 4, and with
                            // C_REG 2 the statement updates rows where C_REG is 2 and C_RAJ is 4.
                            pCRaj.Value = d.C_RAJ;
                            // The string is stored as written, an eight-digit text value, because
                            // the parameter is typed String. Nothing here validates or reformats
                            // it.
                            pAgreementDate.Value = d.AgreementDate;
                            // Copied from the record unchanged and written into the AgreementName
                            // column of every matching row.
                            pAgreementName.Value = d.AgreementName;
                            // Stored as text, keeping the digits exactly as written in the record.
                            pAgreementNumber.Value = d.AgreementNumber;
                            // The last value set before execution. All six parameters now hold
                            // this record's values, so nothing is carried over from the previous
                            // record.
                            pAgreementUrl.Value = d.AgreementUrl;
                            // Runs the UPDATE for this record. The returned count of affected rows
                            // is ignored, so a record that matches no row gives 0 and goes
                            // unnoticed, and one that matches several rows updates them all.
                            cm.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // Makes every update from the loop durable at once. It runs after the loop whether
                // or not single records failed. If Commit throws, the exception leaves UpdateData
                // and Execute turns it into the -1 result, and disposing the transaction discards
                // the pending changes.
                tr.Commit();
            }
        }

        /// <summary>
        /// Builds the record array and does no I/O, so constructing a Program is cheap and cannot
        /// fail on a missing database. The database is reached only when Execute is called.
        /// </summary>
        public Program()
        {
            // Fixed data applied by UpdateData: one DpiDepartment per target row. Each entry is
            // identified by its C_REG and C_RAJ pair, which must match a row in GNAUDepartments
            // for the entry to have any effect. The four Agreement properties are the values
            // written. Entries are not sorted by key, and their order only sets the order of the
            // updates.
            _renew = new[]
            {
                new DpiDepartment
                {
                    // In each entry, C_REG and C_RAJ are integer literals that end up in the WHERE
                    // clause, and the four Agreement properties are string literals written to the
                    // table as they stand. Adding an entry only takes another initializer with all
                    // six properties set. An unset string property would be sent as that
                    // property's default value, which is not shown here.
                    C_REG = 2, 
                    C_RAJ = 4, 
                    AgreementDate = "30112017",
                    AgreementNumber = "204002",
                    AgreementName = "ГАЙСИНСЬКА ОБ`ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ВIННИЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 2, 
                    C_RAJ = 5, 
                    AgreementDate = "30112017",
                    AgreementNumber = "205001",
                    AgreementName = "ЖМЕРИНСЬКА ОБ`ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ВIННИЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 2, 
                    C_RAJ = 8, 
                    AgreementDate = "30112017",
                    AgreementNumber = "208001",
                    AgreementName = "КАЛИНIВСЬКА ОБ`ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ВIННИЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 2, 
                    C_RAJ = 12, 
                    AgreementDate = "30112017",
                    AgreementNumber = "212002",
                    AgreementName = "МОГИЛIВ-ПОДIЛЬСЬКА ОБ`ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ВIННИЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 2, 
                    C_RAJ = 14, 
                    AgreementDate = "30112017",
                    AgreementNumber = "214002",
                    AgreementName = "НЕМИРIВСЬКА ОБ`ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ВIННИЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 2, 
                    C_RAJ = 28, 
                    AgreementDate = "30112017",
                    AgreementNumber = "228001",
                    AgreementName = "ВIННИЦЬКА ОБ`ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ВIННИЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 3, 
                    C_RAJ = 6, 
                    AgreementDate = "30112017",
                    AgreementNumber = "306001",
                    AgreementName = "КОВЕЛЬСЬКА ОДПI ГУ ДФС У ВОЛИНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 3, 
                    C_RAJ = 16, 
                    AgreementDate = "30112017",
                    AgreementNumber = "316001",
                    AgreementName = "ВОЛОДИМИР-ВОЛИНСЬКА ОДПI ГУ ДФС У ВОЛИНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 3, 
                    C_RAJ = 18, 
                    AgreementDate = "30112017",
                    AgreementNumber = "318001",
                    AgreementName = "ЛУЦЬКА ОДПI ГУ ДФС У ВОЛИНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 4, 
                    C_RAJ = 7, 
                    AgreementDate = "30112017",
                    AgreementNumber = "407001",
                    AgreementName = "НIКОПОЛЬСЬКА ОДПI ГУ ДФС У ДНIПРОПЕТРОВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 4, 
                    C_RAJ = 8, 
                    AgreementDate = "30112017",
                    AgreementNumber = "408001",
                    AgreementName = "НОВОМОСКОВСЬКА ОДПI ГУ ДФС У ДНIПРОПЕТРОВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 4, 
                    C_RAJ = 10,
                    AgreementDate = "30112017",
                    AgreementNumber = "410002",
                    AgreementName = "ЗАХIДНО-ДОНБАСЬКА ОДПI ГУ ДФС У ДНIПРОПЕТРОВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 4, 
                    C_RAJ = 17, 
                    AgreementDate = "30112017",
                    AgreementNumber = "417001",
                    AgreementName = "ДНIПРОВСЬКА ОДПI ГУ ДФС У ДНIПРОПЕТРОВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 4, 
                    C_RAJ = 61, 
                    AgreementDate = "30112017",
                    AgreementNumber = "461002",
                    AgreementName = "ДПI В АМУР-НИЖНЬОДНIПРОВСЬКОМУ РАЙОНI М.ДНIПРА ГУ ДФС У ДНIРОПЕТРОВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 4, 
                    C_RAJ = 62, 
                    AgreementDate = "30112017",
                    AgreementNumber = "462001",
                    AgreementName = "ДПI У ШЕВЧЕНКIВСЬКОМУ РАЙОНI М.ДНIПРА ГУ ДФС У ДНIПРОПЕТРОВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 4, 
                    C_RAJ = 63, 
                    AgreementDate = "30112017",
                    AgreementNumber = "463001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У СОБОРНОМУ РАЙОНI М. ДНIПРА ГОЛОВНОГО УПРАВЛIННЯ ДФС У ДНIПРОПЕТРОВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 4, 
                    C_RAJ = 65, 
                    AgreementDate = "30112017",
                    AgreementNumber = "465002",
                    AgreementName = "ДПI У ЦЕНТРАЛЬНОМУ РАЙОНI М.ДНIПРА ГУ ДФС У ДНIПРОПЕТРОВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 4, 
                    C_RAJ = 66, 
                    AgreementDate = "30112017",
                    AgreementNumber = "466001",
                    AgreementName = "ДПI У ЧЕЧЕЛIВСЬКОМУ РАЙОНI М.ДНIПРА ГУ ДФС У ДНIПРОПЕТРОВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 4, 
                    C_RAJ = 67, 
                    AgreementDate = "30112017",
                    AgreementNumber = "467001",
                    AgreementName = "ДПI У НОВОКОДАЦЬКОМУ РАЙОНI М.ДНIПРА ГУ ДФС У ДНIПРОПЕТРОВСЬКIЙ ОБЛ.",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 4, 
                    C_RAJ = 82, 
                    AgreementDate = "30112017",
                    AgreementNumber = "482001",
                    AgreementName = "КРИВОРIЗЬКА ПIВДЕННА ОДПI ГУ ДФС У ДНIПРОПЕТРОВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 4, 
                    C_RAJ = 83, 
                    AgreementDate = "30112017",
                    AgreementNumber = "483002",
                    AgreementName = "КРИВОРIЗЬКА ПIВНIЧНА ОДПI ГУ ДФС У ДНIПРОПЕТРОВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 4,
                    C_RAJ = 3,
                    AgreementDate = "30112017",
                    AgreementNumber = "403001",
                    AgreementName = "КАМ'ЯНСЬКА ОДПI ГУ ДФС У ДНIПРОПЕТРОВСЬКIЙ ОБЛ",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 4, 
                    C_RAJ = 64, 
                    AgreementDate = "30112017",
                    AgreementNumber = "464003",
                    AgreementName = "ЛIВОБЕРЕЖНА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ М.ДНIПРА ГОЛОВНОГО УПРАВЛIННЯ ДФС У ДНIПРОПЕТРОВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 5,
                    C_RAJ = 2,
                    AgreementDate = "30112017",
                    AgreementNumber = "502001",
                    AgreementName = "БАХМУТСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ДОНЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 5,
                    C_RAJ = 7,
                    AgreementDate = "30112017",
                    AgreementNumber = "507001",
                    AgreementName = "ДОБРОПIЛЬСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ДОНЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 5,
                    C_RAJ = 10,
                    AgreementDate = "01122017",
                    AgreementNumber = "510001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У М.ДРУЖКIВЦI ГОЛОВНОГО УПРАВЛIННЯ ДФС У ДОНЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 5,
                    C_RAJ = 33,
                    AgreementDate = "30112017",
                    AgreementNumber = "533001",
                    AgreementName = "ВОЛНОВАСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ДОНЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 5,
                    C_RAJ = 38,
                    AgreementDate = "30112017",
                    AgreementNumber = "538001",
                    AgreementName = "МАР'ЇНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ДОНЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 5,
                    C_RAJ = 40,
                    AgreementDate = "14122017",
                    AgreementNumber = "540001",
                    AgreementName = "МАНГУСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ДОНЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 5,
                    C_RAJ = 14,
                    AgreementDate = "30112017",
                    AgreementNumber = "514001",
                    AgreementName = "КОСТЯНТИНIВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ДОНЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 5,
                    C_RAJ = 15,
                    AgreementDate = "30112017",
                    AgreementNumber = "515002",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У М.КРАМАТОРСЬКУ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ДОНЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 5,
                    C_RAJ = 16,
                    AgreementDate = "30112017",
                    AgreementNumber = "516001",
                    AgreementName = "ПОКРОВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ДОНЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 5,
                    C_RAJ = 19,
                    AgreementDate = "30112017",
                    AgreementNumber = "519002",
                    AgreementName = "МАРIУПОЛЬСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ДОНЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 5, 
                    C_RAJ = 22, 
                    AgreementDate = "30112017",
                    AgreementNumber = "522002",
                    AgreementName = "СЛОВ'ЯНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ДОНЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 6,
                    C_RAJ = 3,
                    AgreementDate = "29112017",
                    AgreementNumber = "603001",
                    AgreementName = "БЕРДИЧIВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЖИТОМИРСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 6,
                    C_RAJ = 9,
                    AgreementDate = "30112017",
                    AgreementNumber = "609001",
                    AgreementName = "КОРОСТЕНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЖИТОМИРСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 6,
                    C_RAJ = 13,
                    AgreementDate = "29112017",
                    AgreementNumber = "613001",
                    AgreementName = "МАЛИНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЖИТОМИРСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 6,
                    C_RAJ = 15,
                    AgreementDate = "29112017",
                    AgreementNumber = "615001",
                    AgreementName = "НОВОГРАД-ВОЛИНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЖИТОМИРСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 6,
                    C_RAJ = 16,
                    AgreementDate = "29112017",
                    AgreementNumber = "616001",
                    AgreementName = "ОВРУЦЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЖИТОМИРСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 6, 
                    C_RAJ = 25, 
                    AgreementDate = "29112017",
                    AgreementNumber = "625001",
                    AgreementName = "ЖИТОМИРСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЖИТОМИРСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 7,
                    C_RAJ = 5,
                    AgreementDate = "30112017",
                    AgreementNumber = "705002",
                    AgreementName = "ВИНОГРАДIВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЗАКАРПАТСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 7,
                    C_RAJ = 9,
                    AgreementDate = "30112017",
                    AgreementNumber = "709002",
                    AgreementName = "МУКАЧIВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЗАКАРПАТСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 7,
                    C_RAJ = 11,
                    AgreementDate = "30112017",
                    AgreementNumber = "711001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У РАХIВСЬКОМУ РАЙОНI ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЗАКАРПАТСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 7,
                    C_RAJ = 13,
                    AgreementDate = "29112017",
                    AgreementNumber = "713001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У ТЯЧIВСЬКОМУ РАЙОНI ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЗАКАРПАТСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 7,
                    C_RAJ = 14,
                    AgreementDate = "29112017",
                    AgreementNumber = "714001",
                    AgreementName = "УЖГОРОДСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЗАКАРПАТСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 7,
                    C_RAJ = 15,
                    AgreementDate = "29112017",
                    AgreementNumber = "715001",
                    AgreementName = "ХУСТСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЗАКАРПАТСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 8, 
                    C_RAJ = 15, 
                    AgreementDate = "30112017",
                    AgreementNumber = "815001",
                    AgreementName = "ПОЛОГIВСЬКА OБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЗАПОРIЗЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 8, 
                    C_RAJ = 22, 
                    AgreementDate = "01122017",
                    AgreementNumber = "822001",
                    AgreementName = "БЕРДЯНСЬКА OБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЗАПОРIЗЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 8, 
                    C_RAJ = 23, 
                    AgreementDate = "01122017",
                    AgreementNumber = "823002",
                    AgreementName = "ЕНЕРГОДАРСЬКА OБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЗАПОРIЗЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 8, 
                    C_RAJ = 8, 
                    AgreementDate = "01122017",
                    AgreementNumber = "808002",
                    AgreementName = "ВIЛЬНЯНСЬКА OБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЗАПОРIЗЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 8, 
                    C_RAJ = 29, 
                    AgreementDate = "01122017",
                    AgreementNumber = "829002",
                    AgreementName = "ЗАПОРIЗЬКА OБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЗАПОРIЗЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 8, 
                    C_RAJ = 32, 
                    AgreementDate = "30112017",
                    AgreementNumber = "832001",
                    AgreementName = "МЕЛIТОПОЛЬСЬКА OБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЗАПОРIЗЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 8, 
                    C_RAJ = 33, 
                    AgreementDate = "30112017",
                    AgreementNumber = "833001",
                    AgreementName = "ТОКМАЦЬКА OБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЗАПОРIЗЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 9, 
                    C_RAJ = 5, 
                    AgreementDate = "30112017",
                    AgreementNumber = "905002",
                    AgreementName = "ДОЛИНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС В IВАНО-ФРАНКIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 9, 
                    C_RAJ = 6, 
                    AgreementDate = "29112017",
                    AgreementNumber = "906001",
                    AgreementName = "КАЛУСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС В IВАНО-ФРАНКIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 9,
                    C_RAJ = 7,
                    AgreementDate = "29112017",
                    AgreementNumber = "907001",
                    AgreementName = "КОЛОМИЙСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС В IВАНО-ФРАНКIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 9,
                    C_RAJ = 9,
                    AgreementDate = "30112017",
                    AgreementNumber = "909001",
                    AgreementName = "НАДВIРНЯНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС В IВАНО-ФРАНКIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 9,
                    C_RAJ = 13,
                    AgreementDate = "30112017",
                    AgreementNumber = "913001",
                    AgreementName = "ТИСМЕНИЦЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС В IВАНО-ФРАНКIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 9,
                    C_RAJ = 15,
                    AgreementDate = "29112017",
                    AgreementNumber = "915001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У М.IВАНО-ФРАНКIВСЬКУ ГОЛОВНОГО УПРАВЛIННЯ ДФС В IВАНО-ФРАНКIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 10,
                    C_RAJ = 2,
                    AgreementDate = "30112017",
                    AgreementNumber = "1002001",
                    AgreementName = "БIЛОЦЕРКIВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У КИЇВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 10,
                    C_RAJ = 13,
                    AgreementDate = "30112017",
                    AgreementNumber = "1013001",
                    AgreementName = "КИЕВО-СВЯТОШИНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У КИЇВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 10,
                    C_RAJ = 6,
                    AgreementDate = "01122017",
                    AgreementNumber = "1006001",
                    AgreementName = "БРОВАРСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ ГОЛОВНОГО УПРАВЛІННЯ ДФС У КИЇВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 10,
                    C_RAJ = 8,
                    AgreementDate = "30112017",
                    AgreementNumber = "1008001",
                    AgreementName = "ВИШГОРОДСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У КИЇВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 11, 
                    C_RAJ = 4, 
                    AgreementDate = "01122017",
                    AgreementNumber = "1104001",
                    AgreementName = "ГОЛОВАНIВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У КIРОВОГРАДСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 11, 
                    C_RAJ = 14, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1114002",
                    AgreementName = "НОВОУКРАЇНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У КIРОВОГРАДСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 11, 
                    C_RAJ = 23, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1123001",
                    AgreementName = "Кропивницька об'єднана державна податкова інспекція Головного управління ДФС у Кіровоградській області",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 11, 
                    C_RAJ = 26, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1126001",
                    AgreementName = "ОЛЕКСАНДРIЙСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У КIРОВОГРАДСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 12, 
                    C_RAJ = 9, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1209001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У М.ЛИСИЧАНСЬКУ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛУГАНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 12, 
                    C_RAJ = 10, 
                    AgreementDate = "01122017",
                    AgreementNumber = "1210001",
                    AgreementName = "ПЕРВОМАЙСЬКА ОБ`ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛУГАНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 12, 
                    C_RAJ = 12, 
                    AgreementDate = "01122017",
                    AgreementNumber = "1212001",
                    AgreementName = "РУБIЖАНСЬКА ОБ`ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛУГАНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 12, 
                    C_RAJ = 14, 
                    AgreementDate = "01122017",
                    AgreementNumber = "1214001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У М.СЄВЄРОДОНЕЦЬКУ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛУГАНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 12, 
                    C_RAJ = 27, 
                    AgreementDate = "06122017",
                    AgreementNumber = "1227001",
                    AgreementName = "СВАТIВСЬКА ОБ`ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛУГАНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 12, 
                    C_RAJ = 28, 
                    AgreementDate = "01122017",
                    AgreementNumber = "1228001",
                    AgreementName = "СЛОВ'ЯНОСЕРБСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛУГАНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 12, 
                    C_RAJ = 29, 
                    AgreementDate = "01122017",
                    AgreementNumber = "1229001",
                    AgreementName = "СТАНИЧНО-ЛУГАНСЬКА ОБ`ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛУГАНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 12, 
                    C_RAJ = 30, 
                    AgreementDate = "01122017",
                    AgreementNumber = "1230002",
                    AgreementName = "СТАРОБIЛЬСЬКА ОБ`ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛУГАНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 12, 
                    C_RAJ = 36, 
                    AgreementDate = "01122017",
                    AgreementNumber = "1236001",
                    AgreementName = "ЛУГАНСЬКА ОБ`ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛУГАНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 13, 
                    C_RAJ = 3, 
                    AgreementDate = "01122017",
                    AgreementNumber = "1303001",
                    AgreementName = "ЗАЛIЗНИЧНА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛЬВIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 13, 
                    C_RAJ = 4, 
                    AgreementDate = "01122017",
                    AgreementNumber = "1304001",
                    AgreementName = "ГАЛИЦЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛЬВIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 13, 
                    C_RAJ = 6, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1306001",
                    AgreementName = "ЛИЧАКIВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛЬВIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 13, 
                    C_RAJ = 9, 
                    AgreementDate = "01122017",
                    AgreementNumber = "1309001",
                    AgreementName = "ДРОГОБИЦЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛЬВIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 13, 
                    C_RAJ = 10, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1310001",
                    AgreementName = "САМБIРСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛЬВIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 13, 
                    C_RAJ = 11, 
                    AgreementDate = "01122017",
                    AgreementNumber = "1311001",
                    AgreementName = "СТРИЙСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛЬВIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 13, 
                    C_RAJ = 13, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1313001",
                    AgreementName = "ЧЕРВОНОГРАДСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛЬВIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 13, 
                    C_RAJ = 15, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1315001",
                    AgreementName = "БУСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛЬВIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 13, 
                    C_RAJ = 16, 
                    AgreementDate = "01122017",
                    AgreementNumber = "1316001",
                    AgreementName = "ГОРОДОЦЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЛЬВIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 14, 
                    C_RAJ = 2, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1402002",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ В IНГУЛЬСЬКОМУ РАЙОНI М. МИКОЛАЄВА ГОЛОВНОГО УПРАВЛIННЯ ДФС У МИКОЛАЇВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 14, 
                    C_RAJ = 3, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1403002",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У ЦЕНТРАЛЬНОМУ РАЙОНI М.МИКОЛАЄВА ГОЛОВНОГО УПРАВЛIННЯ ДФС У МИКОЛАЇВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 14, 
                    C_RAJ = 7, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1407002",
                    AgreementName = "ОЧАКIВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У МИКОЛАЇВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 14, 
                    C_RAJ = 9, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1409003",
                    AgreementName = "ЮЖНОУКРАЇНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У МИКОЛАЇВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 14, 
                    C_RAJ = 11, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1411001",
                    AgreementName = "БАШТАНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У МИКОЛАЇВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 15, 
                    C_RAJ = 24, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1524001",
                    AgreementName = "РОЗДIЛЬНЯНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС В ОДЕСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 15, 
                    C_RAJ = 51, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1551002",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У КИЇВСЬКОМУ РАЙОНI М.ОДЕСИ ГОЛОВНОГО УПРАВЛIННЯ ДФС В ОДЕСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 15, 
                    C_RAJ = 52, 
                    AgreementDate = "20122017",
                    AgreementNumber = "1552003",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У МАЛИНОВСЬКОМУ РАЙОНI М.ОДЕСИ ГОЛОВНОГО УПРАВЛIННЯ ДФС В ОДЕСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 15, 
                    C_RAJ = 53, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1553001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У ПРИМОРСЬКОМУ РАЙОНI М.ОДЕСИ ГОЛОВНОГО УПРАВЛIННЯ ДФС В ОДЕСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 15, 
                    C_RAJ = 54, 
                    AgreementDate = "01122017",
                    AgreementNumber = "1554001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У СУВОРОВСЬКОМУ РАЙОНI М.ОДЕСИ ГОЛОВНОГО УПРАВЛIННЯ ДФС В ОДЕСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 15, 
                    C_RAJ = 2, 
                    AgreementDate = "29112017",
                    AgreementNumber = "1502001",
                    AgreementName = "IЗМАЇЛЬСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС В ОДЕСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 15, 
                    C_RAJ = 3, 
                    AgreementDate = "01122017",
                    AgreementNumber = "1503001",
                    AgreementName = "ЧОРНОМОРСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС В ОДЕСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 15, 
                    C_RAJ = 4, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1504002",
                    AgreementName = "ПОДIЛЬСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС В ОДЕСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 15, 
                    C_RAJ = 7, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1507001",
                    AgreementName = "АРЦИЗЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС В ОДЕСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 15, 
                    C_RAJ = 17, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1517002",
                    AgreementName = "ЛИМАНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС В ОДЕСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 16, 
                    C_RAJ = 1, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1601001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У М. ПОЛТАВI ГОЛОВНОГО УПРАВЛIННЯ ДФС У ПОЛТАВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 16, 
                    C_RAJ = 3, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1603001",
                    AgreementName = "КРЕМЕНЧУЦЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ПОЛТАВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 16, 
                    C_RAJ = 7, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1607001",
                    AgreementName = "ГАДЯЦЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ПОЛТАВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 16, 
                    C_RAJ = 18, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1618001",
                    AgreementName = "ЛУБЕНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ПОЛТАВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 16, 
                    C_RAJ = 12, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1612001",
                    AgreementName = "КАРЛIВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ПОЛТАВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 16, 
                    C_RAJ = 20, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1620002",
                    AgreementName = "МИРГОРОДСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ПОЛТАВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 16, 
                    C_RAJ = 24, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1624001",
                    AgreementName = "ПОЛТАВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ПОЛТАВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 17, 
                    C_RAJ = 12, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1712001",
                    AgreementName = "РIВНЕНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У РIВНЕНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 17, 
                    C_RAJ = 14, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1714002",
                    AgreementName = "САРНЕНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У РIВНЕНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 17,
                    C_RAJ = 16,
                    AgreementDate = "30112017",
                    AgreementNumber = "1716002",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У М.РIВНОМУ ГОЛОВНОГО УПРАВЛIННЯ ДФС У РIВНЕНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 17, 
                    C_RAJ = 17, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1717002",
                    AgreementName = "ДУБЕНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У РIВНЕНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 18, 
                    C_RAJ = 5, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1805001",
                    AgreementName = "КОНОТОПСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У СУМСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 18, 
                    C_RAJ = 11, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1811001",
                    AgreementName = "ОХТИРСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У СУМСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 18, 
                    C_RAJ = 13, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1813001",
                    AgreementName = "РОМЕНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У СУМСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 18, 
                    C_RAJ = 17, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1817002",
                    AgreementName = "ШОСТКИНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У СУМСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 18, 
                    C_RAJ = 19, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1819002",
                    AgreementName = "ДПI У М.СУМАХ ГОЛОВНОГО УПРАВЛIННЯ ДФС У СУМСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 19,
                    C_RAJ = 3,
                    AgreementDate = "30112017",
                    AgreementNumber = "1903002",
                    AgreementName = "БУЧАЦЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ТЕРНОПIЛЬСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 19, 
                    C_RAJ = 9, 
                    AgreementDate = "30112017",
                    AgreementNumber = "1909002",
                    AgreementName = "КРЕМЕНЕЦЬКА ОБ`ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ТЕРНОПIЛЬСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 19,
                    C_RAJ = 16,
                    AgreementDate = "11122017",
                    AgreementNumber = "1916001",
                    AgreementName = "ЧОРТКIВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ТЕРНОПIЛЬСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 19, 
                    C_RAJ = 18, 
                    AgreementDate = "29112017",
                    AgreementNumber = "1918001",
                    AgreementName = "ТЕРНОПIЛЬСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ТЕРНОПIЛЬСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 20, 
                    C_RAJ = 23, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2023001",
                    AgreementName = "ХАРКIВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ХАРКIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 20, 
                    C_RAJ = 11, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2011002",
                    AgreementName = "СЛОБОЖАНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ХАРКIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 20, 
                    C_RAJ = 14, 
                    AgreementDate = "29112017",
                    AgreementNumber = "2014001",
                    AgreementName = "IЗЮМСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДЕРЖАВНОЇ ФIСКАЛЬНОЇ СЛУЖБИ У ХАРКIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 20, 
                    C_RAJ = 16, 
                    AgreementDate = "29112017",
                    AgreementNumber = "2016001",
                    AgreementName = "ПIВДЕННА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ХАРКIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 20, 
                    C_RAJ = 26, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2026002",
                    AgreementName = "САЛТIВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ХАРКIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 20, 
                    C_RAJ = 27, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2027002",
                    AgreementName = "ЛОЗIВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ХАРКIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 20, 
                    C_RAJ = 30, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2030002",
                    AgreementName = "ЦЕНТРАЛЬНА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ М. ХАРКОВА ГОЛОВНОГО УПРАВЛIННЯ ДФС У ХАРКIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 20, 
                    C_RAJ = 31, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2031001",
                    AgreementName = "КИЇВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ М. ХАРКОВА ГОЛОВНОГО УПРАВЛIННЯ ДЕРЖАВНОЇ ФIСКАЛЬНОЇ СЛУЖБИ У ХАРКIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 20, 
                    C_RAJ = 38, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2038002",
                    AgreementName = "Східна ОДПІ м.Харкова ГУ ДФС у Харківській області", 
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 21,
                    C_RAJ = 2,
                    AgreementDate = "30112017",
                    AgreementNumber = "2102002",
                    AgreementName = "НОВОКАХОВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ХЕРСОНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 21,
                    C_RAJ = 3,
                    AgreementDate = "30112017",
                    AgreementNumber = "2103002",
                    AgreementName = "ХЕРСОНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ХЕРСОНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 21,
                    C_RAJ = 10,
                    AgreementDate = "30112017",
                    AgreementNumber = "2110002",
                    AgreementName = "ГЕНIЧЕСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ХЕРСОНСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 22, 
                    C_RAJ = 14, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2214002",
                    AgreementName = "СЛАВУТСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ХМЕЛЬНИЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 22, 
                    C_RAJ = 9, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2209001",
                    AgreementName = "КАМ'ЯНЕЦЬ-ПОДIЛЬСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ХМЕЛЬНИЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 22, 
                    C_RAJ = 10, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2210001",
                    AgreementName = "КРАСИЛIВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДЕРЖАВНОЇ ФIСКАЛЬНОЇ СЛУЖБИ У ХМЕЛЬНИЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 22, 
                    C_RAJ = 25, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2225003",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У М.ХМЕЛЬНИЦЬКОМУ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ХМЕЛЬНИЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 23, 
                    C_RAJ = 12, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2312001",
                    AgreementName = "ЗВЕНИГОРОДСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЧЕРКАСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 23, 
                    C_RAJ = 1, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2301001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У М.ЧЕРКАСАХ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЧЕРКАСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 23, 
                    C_RAJ = 4, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2304001",
                    AgreementName = "СМIЛЯНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЧЕРКАСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 23, 
                    C_RAJ = 5, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2305002",
                    AgreementName = "УМАНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЧЕРКАСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 23, 
                    C_RAJ = 13, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2313002",
                    AgreementName = "ЗОЛОТОНIСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЧЕРКАСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 23, 
                    C_RAJ = 25, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2325001",
                    AgreementName = "ЧЕРКАСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЧЕРКАСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 24, 
                    C_RAJ = 1, 
                    AgreementDate = "29112017",
                    AgreementNumber = "2401001",
                    AgreementName = "ВИЖНИЦЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЧЕРНIВЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 24, 
                    C_RAJ = 6, 
                    AgreementDate = "29112017",
                    AgreementNumber = "2406001",
                    AgreementName = "КIЦМАНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЧЕРНIВЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 24, 
                    C_RAJ = 7, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2407001",
                    AgreementName = "НОВОСЕЛИЦЬКА ОБ`ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЧЕРНIВЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 24, 
                    C_RAJ = 9, 
                    AgreementDate = "02122017",
                    AgreementNumber = "2409001",
                    AgreementName = "СОКИРЯНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЧЕРНIВЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 24,
                    C_RAJ = 12,
                    AgreementDate = "29112017",
                    AgreementNumber = "2412001",
                    AgreementName = "ЧЕРНIВЕЦЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЧЕРНIВЕЦЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 25, 
                    C_RAJ = 12, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2512001",
                    AgreementName = "МЕНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЧЕРНIГIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 25, 
                    C_RAJ = 13, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2513001",
                    AgreementName = "НIЖИНСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЧЕРНIГIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 25, 
                    C_RAJ = 16, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2516001",
                    AgreementName = "ПРИЛУЦЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЧЕРНIГIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 25, 
                    C_RAJ = 22, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2522001",
                    AgreementName = "ЧЕРНIГIВСЬКА ОБ'ЄДНАНА ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ ГОЛОВНОГО УПРАВЛIННЯ ДФС У ЧЕРНIГIВСЬКIЙ ОБЛАСТI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 26, 
                    C_RAJ = 50, 
                    AgreementDate = "29112017",
                    AgreementNumber = "2650001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У ГОЛОСIЇВСЬКОМУ РАЙОНI ГОЛОВНОГО УПРАВЛIННЯ ДФС У М.КИЄВI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 26, 
                    C_RAJ = 51, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2651001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У ДАРНИЦЬКОМУ РАЙОНI ГОЛОВНОГО УПРАВЛIННЯ ДФС У М.КИЄВI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 26, 
                    C_RAJ = 52, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2652001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У ДЕСНЯНСЬКОМУ РАЙОНI ГОЛОВНОГО УПРАВЛIННЯ ДФС У М.КИЄВI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 26, 
                    C_RAJ = 53, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2653001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У ДНIПРОВСЬКОМУ РАЙОНI ГОЛОВНОГО УПРАВЛIННЯ ДФС У М.КИЄВI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 26,
                    C_RAJ = 54,
                    AgreementDate = "29112017",
                    AgreementNumber = "2654001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ В ОБОЛОНСЬКОМУ РАЙОНI ГОЛОВНОГО УПРАВЛIННЯ ДФС У М.КИЄВI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 26, 
                    C_RAJ = 55, 
                    AgreementDate = "01122017",
                    AgreementNumber = "2655001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У ПЕЧЕРСЬКОМУ РАЙОНI ГОЛОВНОГО УПРАВЛIННЯ ДФС У М.КИЄВI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 26, 
                    C_RAJ = 56, 
                    AgreementDate = "29112017",
                    AgreementNumber = "2656001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У ПОДIЛЬСЬКОМУ РАЙОНI ГОЛОВНОГО УПРАВЛIННЯ ДФС У М.КИЄВI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 26, 
                    C_RAJ = 57, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2657001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У СВЯТОШИНСЬКОМУ РАЙОНI ГОЛОВНОГО УПРАВЛIННЯ ДФС У М.КИЄВI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 26, 
                    C_RAJ = 58, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2658001",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У СОЛОМ'ЯНСЬКОМУ РАЙОНI ГОЛОВНОГО УПРАВЛIННЯ ДФС У М.КИЄВI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 26, 
                    C_RAJ = 59, 
                    AgreementDate = "30112017",
                    AgreementNumber = "2659002",
                    AgreementName = "ДЕРЖАВНА ПОДАТКОВА IНСПЕКЦIЯ У ШЕВЧЕНКIВСЬКОМУ РАЙОНI ГОЛОВНОГО УПРАВЛIННЯ ДФС У М.КИЄВI",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                },
                new DpiDepartment
                {
                    C_REG = 28, 
                    C_RAJ = 0, 
                    AgreementDate = "29112017",
                    AgreementNumber = "2800001",
                    AgreementName = "ОФIС ВЕЛИКИХ ПЛАТНИКIВ ПОДАТКIВ ДЕРЖАВНОЇ ФIСКАЛЬНОЇ СЛУЖБИ",
                    AgreementUrl = "https://cabinet.sfs.gov.ua/cabinet/"
                }
            };
        }
    }
}
