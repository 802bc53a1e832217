/*
 * Links tax-bill correction rows in the user database to the original tax bills they cite. Execute
 * stores the path and runs MoveTaxBill, which reads TaxBills joined to Reports on FileName into
 * ReportInfo objects. It pairs each correction with a matching row through NeedRelation4TaxBills,
 * then opens a second connection and inserts each pair into AZRelations with Type 1 in one
 * transaction. GetUserConnection works only after Execute has set _userDbPath.
 */
namespace ExecutableUpdates
{
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using System.Diagnostics;
    using ExecutableUpdates.Common;
        
    public class Program
    {
        private string _userDbPath;

        /// <summary>
        /// No exception escapes: the tuple holds 0 and null on success, or -1 and the caught
        /// exception on any failure, such as a missing file or a failed insert.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = userDbPath;

            try
            {
                MoveTaxBill();
            }
            catch (Exception exception)
            {
                return new Tuple<int, Exception>(-1, exception);
            }
            return new Tuple<int, Exception>(0, null);

        }

        private OleDbConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        private void MoveTaxBill()
        {
            Debug.WriteLine("MoveData TaxBill " + DateTime.Now);
            // A TaxBills row appears here once for each Reports row that shares its FileName.
            var lstRep = new List<ReportInfo>();
            using (var conn = GetUserConnection())
            {
                using (var cmd = new OleDbCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText =
                        @"SELECT TaxBills.Id, TaxBills.FileName, TaxBills.CreationDate, TaxBills.Number, TaxBills.TaxBillNumber, TaxBills.TaxBillDate, Reports.OrganizationId, Reports.BuyerOrgId FROM TaxBills INNER JOIN Reports ON (TaxBills.FileName = Reports.FileName) ;";
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader != null)
                            while (reader.Read())
                            {
                                var id = Convert.ToInt64(reader["Id"]);
                                var fileName = Convert.ToString(reader["FileName"]);
                                var createDate = Convert.ToDateTime(reader["CreationDate"]);
                                var number = Convert.ToString(reader["Number"]);
                                // Null columns become null for the number and date, and 0 for the
                                // organization and buyer ids, so two rows that both lack an
                                // organization compare as equal later.
                                var billNumber = reader["TaxBillNumber"] is DBNull ? null : Convert.ToString(reader["TaxBillNumber"]);
                                var billDate = reader["TaxBillDate"] is DBNull
                                                   ? (DateTime?) null
                                                   : Convert.ToDateTime(reader["TaxBillDate"]);
                                var orgId = reader["OrganizationId"] is DBNull
                                                ? 0
                                                : Convert.ToInt64(reader["OrganizationId"]);
                                var buyerOrgId = reader["BuyerOrgId"] is DBNull
                                                     ? 0
                                                     : Convert.ToInt64(reader["BuyerOrgId"]);
                                lstRep.Add(new ReportInfo(id, fileName, createDate, number, billNumber, billDate,
                                                          orgId, buyerOrgId));
                            }
                    }
                }
            }
            // Maps a correction's Id to the Id of the tax bill it cites.
            var dict = new Dictionary<long, long>();
            foreach (var correction in lstRep)
            {
                // Only rows that cite another bill by number act as corrections; the rest can only
                // be targets.
                if (correction.TaxBillNumber == null) continue;
                if (correction.TaxBillNumber == string.Empty) continue;
                foreach (var taxBill in lstRep)
                {
                    if (NeedRelation4TaxBills(correction, taxBill))
                        if (!dict.ContainsKey(correction.TaxBillId))
                        {
                            dict.Add(correction.TaxBillId, taxBill.TaxBillId); break;
                        }
                }
            }

            Debug.WriteLine("Select " + DateTime.Now);
            using (var conn = GetUserConnection())
            {
                // If any insert throws, Commit is skipped, so none of the relations are kept.
                using (var trans = conn.BeginTransaction())
                {
                    foreach (long id1 in dict.Keys)
                    {
                        using (var cmdIns = conn.CreateCommand())
                        {
                            cmdIns.Connection = conn;
                            // OleDb requires every command on a connection with a pending
                            // transaction to be enlisted in it, or execution throws.
                            cmdIns.Transaction = trans;
                            cmdIns.CommandText =
                                "INSERT INTO [AZRelations] ([Id1], [Id2], [Type]) VALUES (?, ?, 1) ;";
                            // OleDb binds parameters by position, so these calls must follow the
                            // order of the question marks; the names are ignored.
                            cmdIns.Parameters.AddWithValue("@Id1", id1);
                            cmdIns.Parameters.AddWithValue("@Id2", dict[id1]);
                            cmdIns.ExecuteNonQuery();
                        }
                    }
                    trans.Commit();
                }
            }
            Debug.WriteLine("Done " + DateTime.Now);
            
        }

        /// <summary>
        /// Example: a correction citing number "15" and date D matches a row with Number "15",
        /// CreationDate D, an empty TaxBillNumber, the same file-name code and the same
        /// organization and buyer. A correction with no cited date never matches, and a row never
        /// matches itself because a correction's TaxBillNumber is not empty.
        /// </summary>
        private bool NeedRelation4TaxBills(ReportInfo correction, ReportInfo potentialTaxBill)
        {
            return correction.TaxBillNumber == potentialTaxBill.Number 
                && correction.TaxBillDate.Equals(potentialTaxBill.ReportDate)
                && ((potentialTaxBill.TaxBillNumber == null ||
                    potentialTaxBill.TaxBillNumber == "") && 
                        potentialTaxBill.FileName.Contains(GetReportCodeMask(correction)) &&
                        correction.OrgId.Equals(potentialTaxBill.OrgId) &&
                        correction.BuyerId.Equals(potentialTaxBill.BuyerId));
        }

        /// <summary>
        /// Returns "J1201" when the correction's file name contains it, otherwise "F1201"; the
        /// candidate's file name must contain the returned string.
        /// </summary>
        private string GetReportCodeMask(ReportInfo correction)
        {
            return correction.FileName.Contains("J1201") ? "J1201" : "F1201";
        }

        /// <summary>
        /// TaxBillId holds the TaxBills Id and ReportDate the CreationDate column.
        /// </summary>
        private class ReportInfo
        {
            public ReportInfo(long taxBillId, string fileName, DateTime reportDate, string number, string taxBillNumber,
                              DateTime? taxBilllDate, long orgId, long? buyerId)
            {
                TaxBillId = taxBillId;
                FileName = fileName;
                ReportDate = reportDate;
                Number = number;
                TaxBillNumber = taxBillNumber;
                TaxBillDate = taxBilllDate;
                OrgId = orgId;
                BuyerId = buyerId;
            }

            public long TaxBillId { get; set; }
            public string FileName { get; set; }
            public DateTime ReportDate { get; set; }
            public string Number { get; set; }
            public string TaxBillNumber { get; set; }
            public DateTime? TaxBillDate { get; set; }

            public long OrgId { get; set; }
            public long? BuyerId { get; set; }
        }
    }
}
