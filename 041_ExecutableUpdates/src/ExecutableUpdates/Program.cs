/*
 * Computes declaration periods for tax bills in a Jet database and writes them back. Execute runs
 * FillDeclarationPeriod, which first loads each organization's declared periods into an
 * OrganizationCache. It then loads reports and tax bills, sorts both by file name ordinally, and
 * walks them together as a merge join. For each matching pair it asks GetDeclarationPeriod for the
 * seller and buyer periods and updates the bill, committing once per batch of 5000 reports. A
 * period is an int holding a month or quarter code in the upper 16 bits and the year in the lower
 * 16.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Linq;
using ExecutableUpdates.Common;


namespace ExecutableUpdates
{
	public class Program
	{
		class Report
		{
			public string FileName;
			public long OrganizationId;
			public DateTime SendDate;
			public long? BuyerOrgId;
		}

		class TaxBill
		{
			public long Id;
			public string FileName;
			public DateTime? CreationDate;
		}

		/// <summary>
		/// Set by Execute before any connection is opened; GetUserConnection reads it.
		/// </summary>
		private string _userDbPath;

		/// <summary>
		/// Returns (0, null) on success. Any exception from the fill, including failure to open the
		/// database, is caught and returned as (-1, exception) rather than thrown.
		/// </summary>
		public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
		{
			_userDbPath = userDbPath;

			try
			{
				FillDeclarationPeriod();
			}
			catch (Exception ex)
			{
				return new Tuple<int, Exception>(-1, ex);
			}

			return new Tuple<int, Exception>(0, null);
		}

		private OleDbConnection GetUserConnection()
		{
			return ConnectionHelper.Open(_userDbPath);
		}

		/// <summary>
		/// Packs a period as (code &lt;&lt; 16) + year. For quarters, the month is rounded up to
		/// the quarter's last month and then 12 is added, giving codes 15, 18, 21 or 24. For
		/// example, month 5 gives (5+2)/3*3 = 6, so the code is 18, which the string overload reads
		/// as the second quarter.
		/// </summary>
		public static int GetDeclarationPeriod(int year, int month, bool isQuarter)
		{
			if (isQuarter)
			{
				month = (month + 2) / 3 * 3;
				return ((month + 12) << 16) + year;
			}
			else
				return (month << 16) + year;
		}

		/// <summary>
		/// Reverses the packing: the low 16 bits are the year and the high bits the code. Codes
		/// 1–12 name a month, and 13–24 map to quarters in groups of three. Zero and any other code
		/// give an empty string.
		/// </summary>
		public static string GetDeclarationPeriod(int value)
		{
			if (value == 0)
				return "";

			int year = value & 0xFFFF;
			switch (value >> 16)
			{
				case 1: return "січень " + year;
				case 2: return "лютий " + year;
				case 3: return "березень " + year;
				case 4: return "квітень " + year;
				case 5: return "травень " + year;
				case 6: return "червень " + year;
				case 7: return "липень " + year;
				case 8: return "серпень " + year;
				case 9: return "вересень " + year;
				case 10: return "жовтень " + year;
				case 11: return "листопад " + year;
				case 12: return "грудень " + year;
				case 13:
				case 14:
				case 15:
					return "I квартал " + year;
				case 16:
				case 17:
				case 18:
					return "II квартал " + year;
				case 19:
				case 20:
				case 21:
					return "III квартал " + year;
				case 22:
				case 23:
				case 24:
					return "IV квартал " + year;
			}
			return "";
		}

		/// <summary>
		/// Chooses the date that fixes the buyer's period. For bills created up to 2016, the
		/// creation date counts if the bill was sent within 15 days of it. For later bills, one
		/// created on days 1–15 uses the send date; otherwise the creation date counts unless
		/// sending came after the border date.
		/// </summary>
		public static DateTime GetTaxBillsPeriod(DateTime sendDate, DateTime createDate)
		{
			if (createDate.Year <= 2016)
				return sendDate.Date <= createDate.Date.AddDays(15) ? createDate : sendDate;

			if (createDate.Day <= 15)
			{
				return sendDate;
			}
			else
			{
				// The border is the last day of the creation month plus 15 days, i.e. the 15th of
				// the next month. A bill created on the 20th and sent on the 10th of the next
				// month keeps its creation date; one sent on the 16th takes the send date.
				DateTime borderDate = new DateTime(createDate.Year, createDate.Month, DateTime.DaysInMonth(createDate.Year, createDate.Month)).AddDays(15);
				if (sendDate.Date > borderDate)
					return sendDate;

				return createDate;
			}
		}

		private void FillDeclarationPeriod()
		{
			Debug.WriteLine("FillDeclarationPeriod " + DateTime.Now);

			OrganizationCache organizationCache = new OrganizationCache();
			using (OleDbConnection connection = GetUserConnection())
			using (OleDbCommand command = new OleDbCommand())
			{
				command.Connection = connection;
				// Ordered by organization, year, then month, so each organization's cache list is
				// built in ascending key order, which GetPeriod's binary search relies on.
				// Register takes the year from column 2 and the month from column 1.
				command.CommandText = "SELECT [OrganizationId], [PeriodMonth], [PeriodYear], [PeriodType] FROM [Reports] WHERE [ReportTypeId] in (7,201) AND [StateByTickets] = 1 ORDER BY 1,3,2;";

				using (OleDbDataReader reader = command.ExecuteReader())
					if (reader != null)
						while (reader.Read())
							organizationCache.Register(Convert.ToInt64(reader[0]), Convert.ToInt32(reader[2]), Convert.ToInt32(reader[1]), Convert.ToInt32(reader[3]));
			}

			Debug.WriteLine("Declaration info done " + DateTime.Now);
			List<Report> reports = new List<Report>();
			using (OleDbConnection connection = GetUserConnection())
			using (OleDbCommand command = new OleDbCommand())
			{
				command.Connection = connection;
				command.CommandText = "SELECT [OrganizationId], [SendDate], [BuyerOrgId], [FileName] FROM [Reports] WHERE [ReportTypeId] in (93,325,94,326,95,327)" +
									  "  AND ([StateByTickets] = 1 OR [ProcessedStatus] = 8) ORDER BY [FileName];";

				using (OleDbDataReader reader = command.ExecuteReader())
					if (reader != null)
						while (reader.Read())
						{
							Report report = new Report { FileName = Convert.ToString(reader[3]), OrganizationId = Convert.ToInt64(reader[0]), SendDate = Convert.ToDateTime(reader[1]) };
							if (!(reader[2] is DBNull))
								report.BuyerOrgId = Convert.ToInt64(reader[2]);

							reports.Add(report);
						}
			}

			// Re-sorted ordinally because the merge below compares names with CompareOrdinal, and
			// the database's ORDER BY may collate differently. Both lists must share this one
			// order.
			reports.Sort((a, b) => String.CompareOrdinal(a.FileName, b.FileName));
			Debug.WriteLine("Reports info done " + DateTime.Now);

			List<TaxBill> taxBills = new List<TaxBill>();
			using (OleDbConnection connection = GetUserConnection())
			using (OleDbCommand command = new OleDbCommand())
			{
				command.Connection = connection;
				command.CommandText = "SELECT [CreationDate], [FileName], [Id] FROM [TaxBills] ORDER BY [FileName];";

				using (OleDbDataReader reader = command.ExecuteReader())
					if (reader != null)
						while (reader.Read())
						{
							TaxBill taxBill = new TaxBill { Id = Convert.ToInt64(reader[2]), FileName = Convert.ToString(reader[1]) };
							if (!(reader[0] is DBNull))
								taxBill.CreationDate = Convert.ToDateTime(reader[0]);

							taxBills.Add(taxBill);
						}
			}
			taxBills.Sort((a, b) => String.CompareOrdinal(a.FileName, b.FileName));
			Debug.WriteLine("Taxbills info done " + DateTime.Now);

			using (OleDbConnection connection = GetUserConnection())
			{
				// Tax-bill cursor for the merge join. It persists across batches and only moves
				// forward.
				int j = 0;
				// Each block of 5000 reports gets its own transaction, committed after the block.
				for (int k = 0; k < reports.Count; k += 5000)
				{
					using (OleDbTransaction transaction = connection.BeginTransaction())
					using (OleDbCommand command = connection.CreateCommand())
					{
						command.Transaction = transaction;
						command.CommandText = "UPDATE [TaxBills] SET [DeclarationPeriod]=?, [BuyerDeclarationPeriod]=? WHERE [Id]=?;";

						OleDbParameter paramDeclTaxBillPeriod = command.CreateParameter();
						paramDeclTaxBillPeriod.ParameterName = "DeclarationPeriod";
                        paramDeclTaxBillPeriod.SourceColumn = "DeclarationPeriod";
                        paramDeclTaxBillPeriod.DbType = DbType.Int32;
						OleDbParameter paramBuyerTaxBillPeriod = command.CreateParameter();
						paramBuyerTaxBillPeriod.ParameterName = "BuyerDeclarationPeriod";
						paramBuyerTaxBillPeriod.SourceColumn = "BuyerDeclarationPeriod";
						paramBuyerTaxBillPeriod.DbType = DbType.Int32;
						OleDbParameter paramTaxBillId = command.CreateParameter();
						paramTaxBillId.ParameterName = "Id";
						paramTaxBillId.SourceColumn = "Id";
						paramTaxBillId.DbType = DbType.Int64;

						// OleDb binds ? placeholders by position, so this order must match the SQL
						// text.
						command.Parameters.AddRange(new OleDbParameter[] { paramDeclTaxBillPeriod, paramBuyerTaxBillPeriod, paramTaxBillId });

						for (int i = 0; i < 5000; i++)
						{
							if (k + i >= reports.Count)
								break;
							// Skip bills whose names sort before the report's name. On equal names
							// j stays put, so several reports sharing a file name all update the
							// same bill, and the last write wins.
							while (j < taxBills.Count && String.CompareOrdinal(taxBills[j].FileName, reports[k + i].FileName) < 0)
								j++;
							// Once the bills are exhausted, no later report can match. This batch
							// ends here, and any remaining batches commit without updates.
							if (j >= taxBills.Count)
								break;
							if (String.CompareOrdinal(taxBills[j].FileName, reports[k + i].FileName) == 0)
							{
								Tuple<int, int> declPeriod = GetDeclarationPeriod(organizationCache, reports[k + i].SendDate, taxBills[j].CreationDate,
																				  reports[k + i].OrganizationId, reports[k + i].BuyerOrgId);
								// (0, 0) means no period could be found, so the bill keeps its
								// current values.
								if (declPeriod.Item1 == 0 && declPeriod.Item2 == 0)
									continue;
								
								paramDeclTaxBillPeriod.Value = declPeriod.Item1;
								paramBuyerTaxBillPeriod.Value = declPeriod.Item2;
								paramTaxBillId.Value = taxBills[j].Id;
								command.ExecuteNonQuery();
							}
						}

						transaction.Commit();
					}
					Debug.WriteLine("Done  " + (k + 5000) + " " + DateTime.Now);
				}
			}
			Debug.WriteLine("Done " + DateTime.Now);
		}

		/// <summary>
		/// Returns (seller period, buyer period), with 0 where a period is unknown. Both are 0 if
		/// the send year is before 2000 or the creation date is missing. The seller period uses the
		/// bill's creation month; the buyer period uses the date chosen by GetTaxBillsPeriod.
		/// </summary>
		public Tuple<int, int> GetDeclarationPeriod(OrganizationCache organizationCache, DateTime sendDate, DateTime? CreationDate, long OrganizationId, long? BuyerOrgId)
		{
			if (sendDate.Year < 2000)
				return new Tuple<int, int>(0, 0);

			if (!CreationDate.HasValue)
				return new Tuple<int, int>(0, 0);

			DateTime createDate = CreationDate.Value;

			int declPeriod = 0;
			int buyerPeriod = 0;

			if (OrganizationId != 0)
			{
				declPeriod = organizationCache.GetPeriod(OrganizationId, createDate.Year, createDate.Month);
			}

			if (BuyerOrgId.HasValue)
			{
				DateTime sendBuyerDate = GetTaxBillsPeriod(sendDate, createDate);
				buyerPeriod= organizationCache.GetPeriod(BuyerOrgId.Value, sendBuyerDate.Year, sendBuyerDate.Month);
			}
			
			return new Tuple<int, int>(declPeriod, buyerPeriod);
		}

		public class OrganizationCache
		{
			/// <summary>
			/// Per organization, a list of (year*15+month, isQuarterly). Because month is at most
			/// 12, the key orders by year first and then month.
			/// </summary>
			private readonly Dictionary<long, List<Tuple<int, bool>>> orgs = new Dictionary<long, List<Tuple<int, bool>>>();

			public void Register(long orgId, int year, int month, int type)
			{
				List<Tuple<int, bool>> dates;
				if (!orgs.TryGetValue(orgId, out dates))
				{
					dates = new List<Tuple<int, bool>>();
					orgs[orgId] = dates;
				}
				// PeriodType 1 is stored as monthly; any other type is stored as quarterly.
				dates.Add(new Tuple<int, bool>(year * 15 + month, type != 1));
			}

			/// <summary>
			/// Returns 0 for an unknown organization. Otherwise it takes the declaration for the
			/// requested month, or failing that the next later one, or the latest if none is later.
			/// It then packs the requested month with that declaration's monthly/quarterly flag.
			/// </summary>
			public int GetPeriod(long orgId, int year, int month)
			{
				if (!orgs.ContainsKey(orgId))
					return 0;

				int k = year * 15 + month;
				List<Tuple<int, bool>> dates = orgs[orgId];
				if (dates.Count == 0)
					return GetDeclarationPeriod(year, month, false);
				int idx = dates.BinarySearch(new Tuple<int, bool>(k, false), new Sort());
				if (idx < 0)
				{
					// ~idx is the first entry with a larger key. For example, with entries for
					// month 3 (quarterly) and month 6 (monthly) of one year, asking for month 4
					// lands on index 1, so month 4 is returned as a monthly period.
					idx = ~idx;
					if (idx == dates.Count)
						--idx;
				}
				return GetDeclarationPeriod(year, month, dates[idx].Item2);
			}
		}

		class Sort: IComparer<Tuple<int, bool>>
		{
			/// <summary>
			/// Compares only the key, so the flag in BinarySearch's probe tuple has no effect.
			/// </summary>
			public int Compare(Tuple<int, bool> x, Tuple<int, bool> y) { return x.Item1.CompareTo(y.Item1); }
		}
	}
}
