/*
 * Brings a SQLite database named "user" up to date with a fixed list of tax department records and
 * keeps the organizations that point at them consistent. Execute derives the database path, stores
 * it in _userDbPath, and runs UpdateData; any exception that escapes is returned in the tuple
 * instead of being thrown. UpdateData opens one connection and one transaction and prepares six
 * parameterized commands bound to it. It then walks _remove, clearing and deleting matching
 * department rows, and walks _renew, updating or inserting rows, before a single commit. Execute
 * must set _userDbPath before GetUserConnection is called.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates
{
	public class Program
	{
		/// <summary>
		/// Assigned only by Execute and read by GetUserConnection, so a connection opened before
		/// Execute runs gets a null path.
		/// </summary>
		private string _userDbPath;
		
		/// <summary>
		/// Departments to delete, matched on C_REG and C_RAJ and processed before _renew; with zero
		/// entries the removal loop in UpdateData does nothing.
		/// </summary>
		private readonly RemoveItem[] _remove = new RemoveItem[0];
		/// <summary>
		/// Departments to upsert, each keyed by its (C_REG, C_RAJ) pair. Rows are looked up by that
		/// pair, not by Edrpou, so entries that repeat an Edrpou value still map to separate rows.
		/// </summary>
		private readonly DpiDepartment[] _renew = new DpiDepartment[]
		{
			new DpiDepartment
			{
				// Every entry but the last uses C_RAJ 97 and T_STI 12; the last differs in both.
				// C_STI is not set in any entry, so insert and update write whatever DpiDepartment
				// holds for it.
				C_REG = 1, 
				C_RAJ = 97, 
				NAME_STI = "УПРАВЛIННЯ ПОДАТКОВОЇ МIЛIЦIЇ В АР КРИМ", 
				NAME_RAJ = "АВТОНОМНА РЕСПУБЛІКА КРИМ", 
				T_STI = 12, 
				Edrpou = "39394259", 
				Address = "95006, М.СIМФЕРОПОЛЬ, ВУЛ. О.НЕВСЬКОГО, 29"
			},
			new DpiDepartment
			{
				C_REG = 8, 
				C_RAJ = 97, 
				NAME_STI = "ОПЕРАТИВНЕ УПРАВЛIННЯ ГУ ДПС У ЗАПОРIЗЬКIЙ ОБЛ.", 
				NAME_RAJ = "ЗАПОРІЗЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39396146", 
				Address = "69107, М.ЗАПОРIЖЖЯ, ПР-T СОБОРНИЙ, 166"
			},
			new DpiDepartment
			{
				C_REG = 12, 
				C_RAJ = 97, 
				NAME_STI = "ОПЕРАТИВНЕ УПРАВЛIННЯ ГУ МIНДОХОДIВ У ЛУГАНСЬКIЙ ОБЛ.", 
				NAME_RAJ = "ЛУГАНСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39591445", 
				Address = "93400, М.СЄВЄРОДОНЕЦЬК, ВУЛ. ЕНЕРГЕТИКIВ, 72"
			},
			new DpiDepartment
			{
				C_REG = 16, 
				C_RAJ = 97, 
				NAME_STI = "ОПЕРАТИВНЕ УПРАВЛIННЯ ГУ ДПС У ПОЛТАВСЬКIЙ ОБЛАСТI", 
				NAME_RAJ = "ПОЛТАВСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39461639", 
				Address = "36014, М.ПОЛТАВА, ВУЛ. ЄВРОПЕЙСЬКА, 4"
			},
			new DpiDepartment
			{
				C_REG = 27, 
				C_RAJ = 97, 
				NAME_STI = "УПРАВЛIННЯ ПОДАТКОВОЇ МIЛIЦIЇ У М.СЕВАСТОПОЛI", 
				NAME_RAJ = "М.СЕВАСТОПОЛЬ", 
				T_STI = 12, 
				Edrpou = "39394259", 
				Address = "99011, М.СЕВАСТОПОЛЬ, ВУЛ. КУЛАКОВА, 56"
			},
			new DpiDepartment
			{
				C_REG = 2, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У ВІННИЦЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "ВІННИЦЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39402165", 
				Address = "21000, М.ВIННИЦЯ, ВУЛ. ХМЕЛЬНИЦЬКЕ ШОСЕ, 7"
			},
			new DpiDepartment
			{
				C_REG = 3, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У ВОЛИНСЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "ВОЛИНСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39400859", 
				Address = "43010, М.ЛУЦЬК, МАЙДАН КИЇВСЬКИЙ, 4"
			},
			new DpiDepartment
			{
				C_REG = 4, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У ДНІПРОПЕТРОВСЬКІЙ ОБЛ.", 
				NAME_RAJ = "М.ДНІПРО", 
				T_STI = 12, 
				Edrpou = "39394856", 
				Address = "49600, М.ДНIПРО, ВУЛ. СIМФЕРОПОЛЬСЬКА, 17А"
			},
			new DpiDepartment
			{
				C_REG = 5, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У ДОНЕЦЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "ДОНЕЦЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39406028", 
				Address = "87526, М.МАРIУПОЛЬ, ВУЛ. 130 ТАГАНРОЗЬКОЇ ДИВIЗIЇ, 114"
			},
			new DpiDepartment
			{
				C_REG = 6, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У ЖИТОМИРСЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "ЖИТОМИРСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39459195", 
				Address = "10003, М.ЖИТОМИР, ВУЛ. ЮРКА ТЮТЮННИКА, 7"
			},
			new DpiDepartment
			{
				C_REG = 7, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У ЗАКАРПАТСЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "ЗАКАРПАТСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39393632", 
				Address = "88000, М.УЖГОРОД, ВУЛ. ВОЛОШИНА, 52"
			},
			new DpiDepartment
			{
				C_REG = 9, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС В ІВАНО-ФРАНКІВСЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "ІВАНО-ФРАНКІВСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39394463", 
				Address = "76018, М.IВАНО-ФРАНКIВСЬК, ВУЛ.НЕЗАЛЕЖНОСТI, 20"
			},
			new DpiDepartment
			{
				C_REG = 10, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У КИЇВСЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "КИЇВСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39393260", 
				Address = "03680, М.КИЇВ, ВУЛ. НАРОДНОГО ОПОЛЧЕННЯ, 5А"
			},
			new DpiDepartment
			{
				C_REG = 11, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "КІРОВОГРАДСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39393501", 
				Address = "25006, М.КРОПИВНИЦЬКИЙ, ВУЛ. ВЕЛИКА ПЕРСПЕКТИВНА, 55"
			},
			new DpiDepartment
			{
				C_REG = 13, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У ЛЬВІВСЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "ЛЬВІВСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39462700", 
				Address = "79003, М.ЛЬВIВ, ВУЛ. СТРИЙСЬКА, 35"
			},
			new DpiDepartment
			{
				C_REG = 14, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У МИКОЛАЇВСЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "МИКОЛАЇВСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39394277", 
				Address = "54009, М.МИКОЛАЇВ, ВУЛ. ЛЯГIНА, 6"
			},
			new DpiDepartment
			{
				C_REG = 15, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС В ОДЕСЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "ОДЕСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39398646", 
				Address = "65044, М.ОДЕСА, ВУЛ. СЕМIНАРСЬКА, 5"
			},
			new DpiDepartment
			{
				C_REG = 17, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У РІВНЕНСЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "РІВНЕНСЬКА ОБЛАСТЬ/М.РІВНЕ", 
				T_STI = 12, 
				Edrpou = "39394217", 
				Address = "33023, М.РIВНЕ, ВУЛ. ВIДIНСЬКА, 12"
			},
			new DpiDepartment
			{
				C_REG = 18, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У СУМСЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "СУМСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39456414", 
				Address = "40009, М.СУМИ, ВУЛ. IЛЛIНСЬКА, 13"
			},
			new DpiDepartment
			{
				C_REG = 19, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У ТЕРНОПІЛЬСЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "ТЕРНОПІЛЬСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39403535", 
				Address = "46003, М.ТЕРНОПIЛЬ, ВУЛ. БIЛЕЦЬКА, 1"
			},
			new DpiDepartment
			{
				C_REG = 20, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У ХАРКІВСЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "ХАРКІВСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39599198", 
				Address = "61057, М.ХАРКIВ, ВУЛ. ПУШКIНСЬКА, 46"
			},
			new DpiDepartment
			{
				C_REG = 21, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У ХЕРСОНСЬКІЙ ОБЛ.,АР КРИМ ТА М.СЕВАСТОПОЛІ", 
				NAME_RAJ = "ХЕРСОНСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39394259", 
				Address = "73026, М.ХЕРСОН, ПРОСП. УШАКОВА, 75"
			},
			new DpiDepartment
			{
				C_REG = 22, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У ХМЕЛЬНИЦЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "ХМЕЛЬНИЦЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39492190", 
				Address = "29000, М.ХМЕЛЬНИЦЬКИЙ, ВУЛ. ПИЛИПЧУКА, 17"
			},
			new DpiDepartment
			{
				C_REG = 23, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У ЧЕРКАСЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "ЧЕРКАСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39392109", 
				Address = "18002, М.ЧЕРКАСИ, ВУЛ. ХРЕЩАТИК, 235"
			},
			new DpiDepartment
			{
				C_REG = 24, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У ЧЕРНІВЕЦЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "ЧЕРНІВЕЦЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39392513", 
				Address = "58013, М.ЧЕРНIВЦI, ВУЛ.ГЕРОЇВ МАЙДАНУ, 200-А"
			},
			new DpiDepartment
			{
				C_REG = 25, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У ЧЕРНІГІВСЬКІЙ ОБЛАСТІ", 
				NAME_RAJ = "ЧЕРНІГІВСЬКА ОБЛАСТЬ", 
				T_STI = 12, 
				Edrpou = "39392183", 
				Address = "14000, М.ЧЕРНIГIВ, ВУЛ. РЕМIСНИЧА, 11"
			},
			new DpiDepartment
			{
				C_REG = 26, 
				C_RAJ = 97, 
				NAME_STI = "ГУ ДФС У М.КИЄВІ", 
				NAME_RAJ = "М. КИЇВ", 
				T_STI = 12, 
				Edrpou = "39439980", 
				Address = "04116, М.КИЇВ, ВУЛ.ШОЛУДЕНКА,33/19"
			},
			new DpiDepartment
			{
				C_REG = 28, 
				C_RAJ = 97, 
				NAME_STI = "ОФІС ВЕЛИКИХ ПЛАТНИКІВ", 
				NAME_RAJ = "ШЕВЧЕНКІВСЬКИЙ Р-Н М.КИЄВА", 
				T_STI = 12, 
				Edrpou = "39440996", 
				Address = "04119, М.КИЇВ, ВУЛ. ДЕГТЯРIВСЬКА,11 Г"
			},
			new DpiDepartment
			{
				C_REG = 99, 
				C_RAJ = 70, 
				NAME_STI = "ДЕРЖАВНА МИТНА СЛУЖБА УКРАЇНИ", 
				NAME_RAJ = "УКРАЇНА М.КИЇВ", 
				T_STI = 0, 
				Edrpou = "43115923", 
				Address = "М.КИЇВ, ВУЛ. ДЕГТЯРIВСЬКА, 11-Г"
			}
		};
		
		/// <summary>
		/// Returns (0, null) on success or (-1, ex) when UpdateData throws. The path is built
		/// before the try, so an exception from Path.Combine, such as when GetDirectoryName returns
		/// null for a root or null path, reaches the caller instead of becoming a tuple.
		/// </summary>
		public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
		{
			_userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");
			
			try
			{
				// Catches failures to open the connection, read a department row or commit;
				// failures of single write statements are caught inside UpdateData and never
				// arrive here.
				UpdateData();
			}
			catch (Exception ex)
			{
				return new Tuple<int, Exception>(-1, ex);
			}
			return new Tuple<int, Exception>(0, null);
		}
		
		/// <summary>
		/// Delegates to ConnectionHelper.Open with the path Execute stored; the caller owns the
		/// returned connection and disposes it.
		/// </summary>
		private SQLiteConnection GetUserConnection()
		{
			return ConnectionHelper.Open(_userDbPath);
		}
		
		
		
		/// <summary>
		/// All six commands run inside one transaction. If an exception escapes before Commit, the
		/// using blocks dispose the uncommitted transaction, which rolls back every change made so
		/// far.
		/// </summary>
		private void UpdateData()
		{
			using (var conn = GetUserConnection())
			using (var tran = conn.BeginTransaction())
			using (var cmdSelect = conn.CreateCommand())
			using (var cmdDelete = conn.CreateCommand())
			using (var cmdClearArgs = conn.CreateCommand())
			using (var cmdRenewArgs = conn.CreateCommand())
			using (var cmdInsert = conn.CreateCommand())
			using (var cmdUpdate = conn.CreateCommand())
			{
				// Each command has to be tied to the open transaction explicitly; the same pattern
				// repeats for every command below.
				cmdSelect.Transaction = tran;
				// Reads the whole row so both loops can take the Edrpou column and, when renewing,
				// the ID column.
				cmdSelect.CommandText =
					@"SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
				var cs1 = cmdSelect.CreateParameter();
				cs1.ParameterName = @"@C_REG";
				// SourceColumn only matters to data adapters; here each Value is assigned by hand
				// before every execution.
				cs1.SourceColumn = @"C_REG";
				cs1.DbType = DbType.Int32;
				var cs2 = cmdSelect.CreateParameter();
				cs2.ParameterName = @"@C_RAJ";
				cs2.SourceColumn = @"C_RAJ";
				cs2.DbType = DbType.Int32;
				cmdSelect.Parameters.AddRange(new[] { cs1, cs2 });
				
				cmdDelete.Transaction = tran;
				cmdDelete.CommandText =
					@"DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
				var cdel1 = cmdDelete.CreateParameter();
				cdel1.ParameterName = @"@C_REG";
				cdel1.SourceColumn = @"C_REG";
				cdel1.DbType = DbType.Int32;
				var cdel2 = cmdDelete.CreateParameter();
				cdel2.ParameterName = @"@C_RAJ";
				cdel2.SourceColumn = @"C_RAJ";
				cdel2.DbType = DbType.Int32;
				cmdDelete.Parameters.AddRange(new[] { cdel1, cdel2 });
				
				cmdClearArgs.Transaction = tran;
				cmdClearArgs.CommandText =
					@"UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [GnauEdrpou]=@GnauEdrpou;";
				var cca1 = cmdClearArgs.CreateParameter();
				cca1.ParameterName = @"@GnauEdrpou";
				cca1.SourceColumn = @"GnauEdrpou";
				cca1.DbType = DbType.String;
				cca1.Size = 10;
				cmdClearArgs.Parameters.AddRange(new[] { cca1 });
				
				cmdRenewArgs.Transaction = tran;
				cmdRenewArgs.CommandText =
					@"UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";
				var cra1 = cmdRenewArgs.CreateParameter();
				cra1.ParameterName = @"@GnauEdrpou";
				cra1.SourceColumn = @"GnauEdrpou";
				cra1.DbType = DbType.String;
				cra1.Size = 10;
				var cra2 = cmdRenewArgs.CreateParameter();
				cra2.ParameterName = @"@InspectionId";
				cra2.SourceColumn = @"InspectionId";
				cra2.DbType = DbType.Int64;
				cmdRenewArgs.Parameters.AddRange(new[] { cra1, cra2 });
				
				cmdInsert.Transaction = tran;
				cmdInsert.CommandText =
					@"INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";
				var cins1 = cmdInsert.CreateParameter();
				cins1.ParameterName = @"@C_REG";
				cins1.SourceColumn = @"C_REG";
				cins1.DbType = DbType.Int32;
				var cins2 = cmdInsert.CreateParameter();
				cins2.ParameterName = @"@C_RAJ";
				cins2.SourceColumn = @"C_RAJ";
				cins2.DbType = DbType.Int32;
				var cins3 = cmdInsert.CreateParameter();
				cins3.ParameterName = @"@T_STI";
				cins3.SourceColumn = @"T_STI";
				cins3.DbType = DbType.Int32;
				var cins4 = cmdInsert.CreateParameter();
				cins4.ParameterName = @"@C_STI";
				cins4.SourceColumn = @"C_STI";
				cins4.DbType = DbType.String;
				cins4.Size = 10;
				var cins5 = cmdInsert.CreateParameter();
				cins5.ParameterName = @"@NAME_STI";
				cins5.SourceColumn = @"NAME_STI";
				cins5.DbType = DbType.String;
				cins5.Size = 250;
				var cins6 = cmdInsert.CreateParameter();
				cins6.ParameterName = @"@NAME_RAJ";
				cins6.SourceColumn = @"NAME_RAJ";
				cins6.DbType = DbType.String;
				cins6.Size = 250;
				var cins7 = cmdInsert.CreateParameter();
				cins7.ParameterName = @"@Edrpou";
				cins7.SourceColumn = @"Edrpou";
				cins7.DbType = DbType.String;
				cins7.Size = 10;
				var cins8 = cmdInsert.CreateParameter();
				cins8.ParameterName = @"@Address";
				cins8.SourceColumn = @"Address";
				cins8.DbType = DbType.String;
				cins8.Size = 250;
				cmdInsert.Parameters.AddRange(new[] { cins1, cins2, cins3, cins4, cins5, cins6, cins7, cins8 });
				
				cmdUpdate.Transaction = tran;
				cmdUpdate.CommandText =
					@"UPDATE [GNAUDepartments] SET [T_STI]=@T_STI, [C_STI]=@C_STI, [NAME_STI]=@NAME_STI, [NAME_RAJ]=@NAME_RAJ, [Edrpou]=@Edrpou, [Address]=@Address WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ AND [AutoUpdate];";
				var cupd1 = cmdUpdate.CreateParameter();
				cupd1.ParameterName = @"@C_REG";
				cupd1.SourceColumn = @"C_REG";
				cupd1.DbType = DbType.Int32;
				var cupd2 = cmdUpdate.CreateParameter();
				cupd2.ParameterName = @"@C_RAJ";
				cupd2.SourceColumn = @"C_RAJ";
				cupd2.DbType = DbType.Int32;
				var cupd3 = cmdUpdate.CreateParameter();
				cupd3.ParameterName = @"@T_STI";
				cupd3.SourceColumn = @"T_STI";
				cupd3.DbType = DbType.Int32;
				var cupd4 = cmdUpdate.CreateParameter();
				cupd4.ParameterName = @"@C_STI";
				cupd4.SourceColumn = @"C_STI";
				cupd4.DbType = DbType.String;
				cupd4.Size = 10;
				var cupd5 = cmdUpdate.CreateParameter();
				cupd5.ParameterName = @"@NAME_STI";
				cupd5.SourceColumn = @"NAME_STI";
				cupd5.DbType = DbType.String;
				cupd5.Size = 250;
				var cupd6 = cmdUpdate.CreateParameter();
				cupd6.ParameterName = @"@NAME_RAJ";
				cupd6.SourceColumn = @"NAME_RAJ";
				cupd6.DbType = DbType.String;
				cupd6.Size = 250;
				var cupd7 = cmdUpdate.CreateParameter();
				cupd7.ParameterName = @"@Edrpou";
				cupd7.SourceColumn = @"Edrpou";
				cupd7.DbType = DbType.String;
				cupd7.Size = 10;
				var cupd8 = cmdUpdate.CreateParameter();
				cupd8.ParameterName = @"@Address";
				cupd8.SourceColumn = @"Address";
				cupd8.DbType = DbType.String;
				cupd8.Size = 250;
				// The parameters carry their names, so their order in the collection does not have
				// to follow the order in the SQL text.
				cmdUpdate.Parameters.AddRange(new[] { cupd3, cupd4, cupd5, cupd6, cupd7, cupd8, cupd1, cupd2 });
				
				foreach (var removeItem in _remove)
				{
					// Null entries are skipped without touching the database.
					if (removeItem == null)
						continue;
					
					// cs1 and cs2 are shared by both loops; each iteration overwrites their values
					// before running the select.
					cs1.Value = removeItem.C_REG;
					cs2.Value = removeItem.C_RAJ;
					
					string edrpou = null;
					using (var reader = cmdSelect.ExecuteReader())
					{
						if (reader == null)
							continue;
						
						// Only the first matching row is read; if several rows share the same
						// C_REG and C_RAJ, the rest are ignored.
						if (reader.Read())
						{
							// A NULL Edrpou converts to an empty string, so such a row is neither
							// cleared nor deleted by the check below.
							edrpou = Convert.ToString(reader["Edrpou"]);
						}
					}
					
					// Removal needs both an existing row and a non-empty code. Clearing runs
					// before the delete, and each statement has its own try, so the delete still
					// runs if the clear throws.
					if (!string.IsNullOrEmpty(edrpou))
					{
						try
						{
							cca1.Value = edrpou;
							cmdClearArgs.ExecuteNonQuery();
						}
						catch (Exception) { }
						
						try
						{
							cdel1.Value = removeItem.C_REG;
							cdel2.Value = removeItem.C_RAJ;
							cmdDelete.ExecuteNonQuery();
						}
						catch (Exception) { }
					}
				}
				
				foreach (var renewItem in _renew)
				{
					if (renewItem == null)
						continue;
					
					cs1.Value = renewItem.C_REG;
					cs2.Value = renewItem.C_RAJ;
					
					// null here means no row was found; a row whose Edrpou is NULL yields "" and
					// counts as existing.
					string edrpou = null;
					// Left at 0 when no row exists; it is only used on the branch where a row was
					// found.
					long inspectionId = 0;
					
					using (var reader = cmdSelect.ExecuteReader())
					{
						if (reader == null)
							continue;
						
						if (reader.Read())
						{
							edrpou = Convert.ToString(reader["Edrpou"]);
							// Not inside a try, so a NULL ID makes Convert.ToInt64 throw, which
							// aborts the whole run and rolls back the transaction.
							inspectionId = Convert.ToInt64(reader["ID"]);
						}
					}
					
					if (edrpou != null)
					{
						// Ordinal comparison is an exact character match; a stored "" against any
						// non-empty new code counts as different and triggers the re-point.
						if (string.CompareOrdinal(renewItem.Edrpou, edrpou) != 0)
						{
							// Exceptions from this statement are caught and dropped, so the row
							// update below still runs and the loop continues.
							try
							{
								cra1.Value = renewItem.Edrpou;
								cra2.Value = inspectionId;
								cmdRenewArgs.ExecuteNonQuery();
							}
							catch (Exception) { }
						}
						
						// Runs whether or not the code changed, so names, address and T_STI are
						// refreshed on every run for rows that allow AutoUpdate.
						try
						{
							cupd1.Value = renewItem.C_REG;
							cupd2.Value = renewItem.C_RAJ;
							cupd3.Value = renewItem.T_STI;
							cupd4.Value = renewItem.C_STI;
							cupd5.Value = renewItem.NAME_STI;
							cupd6.Value = renewItem.NAME_RAJ;
							cupd7.Value = renewItem.Edrpou;
							cupd8.Value = renewItem.Address;
							
							cmdUpdate.ExecuteNonQuery();
						}
						catch (Exception) { }
					}
					else
					{
						// ID and AutoUpdate are not in the insert column list, so they take
						// whatever values the table assigns; an insert failure is dropped and the
						// loop moves on.
						try
						{
							cins1.Value = renewItem.C_REG;
							cins2.Value = renewItem.C_RAJ;
							cins3.Value = renewItem.T_STI;
							cins4.Value = renewItem.C_STI;
							cins5.Value = renewItem.NAME_STI;
							cins6.Value = renewItem.NAME_RAJ;
							cins7.Value = renewItem.Edrpou;
							cins8.Value = renewItem.Address;
							
							cmdInsert.ExecuteNonQuery();
						}
						catch (Exception) { }
					}
				}
				
				// Reached only after both loops finish; one commit makes every removal, update and
				// insert of the run visible together.
				tran.Commit();
			}
		}
	}
}
