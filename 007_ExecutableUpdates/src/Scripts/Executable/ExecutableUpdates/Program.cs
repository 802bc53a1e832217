/*
 * Brings a SQLite database named "user" up to date with a fixed table of tax-office departments
 * kept in code, all inside one transaction. Execute works out the database path and runs
 * UpdateData, which reports success as 0 or failure as -1 with the exception. UpdateData prepares
 * six parameterised commands once and reuses them for every item. A removal pass first detaches
 * Organizations rows from listed departments and deletes those departments. A renewal pass then
 * updates or inserts each listed department, and only then is the transaction committed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Data.SQLite;

namespace ExecutableUpdates
{
	public class Program
	{
		/// <summary>
		/// Departments to delete, keyed by C_REG and C_RAJ only. The array is empty, so the removal
		/// pass in UpdateData runs zero times until entries are added here.
		/// </summary>
		private readonly RemoveItem[] _remove = new RemoveItem[0];
		/// <summary>
		/// Departments to update or insert. Each (C_REG, C_RAJ) pair occurs once in this list, and
		/// that pair is the key UpdateData uses to find the stored row; the other fields are the
		/// values written.
		/// </summary>
		private readonly DpiDepartment[] _renew = new[]
		{
			new DpiDepartment
			{
				// C_REG together with C_RAJ selects the stored GNAUDepartments row, so changing
				// either value makes this entry match a different row, or none, which leads to an
				// insert.
				C_REG		= 4,
				C_RAJ		= 26,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ПЕТРИКІВСЬКА ДПІ (ПЕТРИКІВСЬКИЙ Р-Н)",
				NAME_RAJ	= "ПЕТРИКІВСЬКИЙ РАЙОН",
				T_STI		= 2,
				Edrpou		= "44118658",
				Address 	= "51800, СМТ.ПЕТРИКIВКА, ВУЛ. ГОНЧАРА, 3 а"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 6,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, МАРГАНЕЦЬКА ДПІ (М.МАРГАНЕЦЬ)",
				NAME_RAJ	= "М.МАРГАНЕЦЬ",
				T_STI		= 2,
				Edrpou		= "44118658",
				Address 	= "53400, М.МАРГАНЕЦЬ, ВУЛ. ТРАВНЕВА, 11"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 9,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ДПІ У М.ПОКРОВІ (М.ПОКРОВ)",
				NAME_RAJ	= "М.ПОКРОВ",
				T_STI		= 2,
				Edrpou		= "44118658",
				Address 	= "53300, М.ПОКРОВ, ВУЛ. ЗАЛУЖНОГО ВАЛЕРIЯ, 7"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 32,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ,ТОМАКІВСЬКА ДПІ (ТОМАКІВСЬКИЙ Р-Н)\u00A0",
				NAME_RAJ	= "ТОМАКІВСЬКИЙ РАЙОН",
				T_STI		= 2,
				Edrpou		= "44118658",
				Address 	= "53500, СМТ.ТОМАКIВКА, ВУЛ. ЛЕСI УКРАЇНКИ, 14"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 20,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, МАГДАЛИНІВСЬКА ДПІ (МАГДАЛИНІВСЬКИЙ Р-Н)",
				NAME_RAJ	= "МАГДАЛИНІВСЬКИЙ РАЙОН",
				T_STI		= 2,
				Edrpou		= "44118658",
				Address 	= "51100, СМТ.МАГДАЛИНIВКА, ВУЛ. ЦЕНТРАЛЬНА, 46"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 11,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ПЕРШОТРАВЕНСЬКА ДПІ (ПЕРШОТРАВЕНСЬКИЙ Р-Н)",
				NAME_RAJ	= "М.ПЕРШОТРАВЕНСЬК",
				T_STI		= 2,
				Edrpou		= "44118658",
				Address 	= "52800, М.ПЕРШОТРАВЕНСЬК, ВУЛ. ШАХТАРСЬКОЇ СЛАВИ, 30"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 15,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ,ВАСИЛЬКІВСЬКА ДПІ (ВАСИЛЬКІВСЬКИЙ Р-Н)",
				NAME_RAJ	= "ВАСИЛЬКІВСЬКИЙ РАЙОН",
				T_STI		= 2,
				Edrpou		= "44118658",
				Address 	= "52600, СМТ.ВАСИЛЬКIВКА, ВУЛ. УСПIШНА, 150"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 27,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ПОКРОВСЬКА ДПІ (ПОКРОВСЬКИЙ Р-Н)",
				NAME_RAJ	= "ПОКРОВСЬКИЙ РАЙОН",
				T_STI		= 2,
				Edrpou		= "44118658",
				Address 	= "53600, СМТ.ПОКРОВСЬКЕ,  ВУЛ. ДМИТРА ЯВОРНИЦЬКОГО, 119"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 35,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ЮР'ЇВСЬКА ДПІ (ЮР'ЇВСЬКИЙ Р-Н)",
				NAME_RAJ	= "ЮР'ЇВСЬКИЙ РАЙОН",
				T_STI		= 2,
				Edrpou		= "44118658",
				Address 	= "51300, С.ВАРВАРIВКА, ВУЛ. ПРИСТАНЦIЙНА,4"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 12,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, СИНЕЛЬНИКІВСЬКА ДПІ (М.СИНЕЛЬНИКОВЕ)",
				NAME_RAJ	= "М.СИНЕЛЬНИКОВЕ",
				T_STI		= 6,
				Edrpou		= "44118658",
				Address 	= "52500, М.СИНЕЛЬНИКОВЕ, ВУЛ. БОГМИ,3-а"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 17,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ДНІПРОВСЬКА ДПІ (ДНІПРОВСЬКИЙ Р-Н)",
				NAME_RAJ	= "ДНІПРОВСЬКИЙ РАЙОН",
				T_STI		= 6,
				Edrpou		= "44118658",
				Address 	= "52005, М.ДНIПРО, ПРОВ. УНIВЕРСАЛЬНИЙ ,12"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 29,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, СИНЕЛЬНИКІВСЬКА ДПІ (СИНЕЛЬНИКІВСЬКИЙ Р-Н)",
				NAME_RAJ	= "СИНЕЛЬНИКІВСЬКИЙ РАЙОН",
				T_STI		= 2,
				Edrpou		= "44118658",
				Address 	= "52500, М.СИНЕЛЬНИКОВЕ, ВУЛ. БОГМИ,3-а"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 36,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ",
				NAME_RAJ	= "М.ДНІПРО",
				T_STI		= 1,
				Edrpou		= "44118658",
				Address 	= "49005, М.ДНIПРО, ВУЛ. СIМФЕРОПОЛЬСЬКА, 17А"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 64,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ЛІВОБЕРЕЖНА ДПІ (ІНДУСТРІАЛЬНИЙ Р-Н М.ДНІПРА)",
				NAME_RAJ	= "ІНДУСТРІАЛЬНИЙ РАЙОН М.ДНІПРА",
				T_STI		= 6,
				Edrpou		= "44118658",
				Address 	= "49026, М.ДНIПРО, ПРОВ. УНIВЕРСАЛЬНИЙ ,12"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 68,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ЛІВОБЕРЕЖНА ДПІ (САМАРСЬКИЙ Р-Н М.ДНІПРА)",
				NAME_RAJ	= "САМАРСЬКИЙ РАЙОН М.ДНІПРА",
				T_STI		= 2,
				Edrpou		= "44118658",
				Address 	= "49026, М.ДНIПРО, ПРОВ. УНIВЕРСАЛЬНИЙ ,12"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 34,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ШИРОКІВСЬКА ДПІ (ШИРОКІВСЬКИЙ Р-Н)",
				NAME_RAJ	= "ШИРОКІВСЬКИЙ Р-Н",
				T_STI		= 2,
				Edrpou		= "44118658",
				Address 	= "53700, СМТ.ШИРОКЕ, ВУЛ. ВИШНЕВА, 1"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 82,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, КРИВОРІЗЬКА ПІВДЕННА ДПІ (ЦЕНТРАЛЬНО-МІСЬКИЙ Р-Н М.КРИВИЙ РІГ)",
				NAME_RAJ	= "ЦЕНТРАЛЬНОМІСЬКИЙ Р-Н М.КРИВИЙ РІГ",
				T_STI		= 6,
				Edrpou		= "44118658",
				Address 	= "50006, М.КРИВИЙ РIГ, ВУЛ. ПУШКIНА, 4-а"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 84,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, КРИВОРІЗЬКА ПІВДЕННА ДПІ (МЕТАЛУРГІЙНИЙ Р-Н М.КРИВИЙ РІГ)",
				NAME_RAJ	= "МЕТАЛУРГІЙНИЙ Р-Н М.КРИВИЙ РІГ",
				T_STI		= 2,
				Edrpou		= "44118658",
				Address 	= "50000, М.КРИВИЙ РIГ, ВУЛ. ПУШКIНА, 4-а"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 85,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, КРИВОРІЗЬКА ПІВДЕННА ДПІ (ІНГУЛЕЦЬКИЙ Р-Н М.КРИВИЙ РІГ)",
				NAME_RAJ	= "ІНГУЛЕЦЬКИЙ Р-Н М.КРИВИЙ РІГ",
				T_STI		= 2,
				Edrpou		= "44118658",
				Address 	= "50000, М.КРИВИЙ РIГ, ВУЛ. ПУШКIНА, 4-а"
			},
			new DpiDepartment
			{
				C_REG		= 4,
				C_RAJ		= 18,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, КРИВОРІЗЬКА ДПІ (КРИВОРІЗЬКИЙ Р-Н)",
				NAME_RAJ	= "КРИВОРІЗЬКИЙ РАЙОН",
				T_STI		= 2,
				Edrpou		= "44118658",
				Address 	= "50002, М.КРИВИЙ РIГ, ВУЛ. ПУШКIНА, 4 a"
			},
			new DpiDepartment
			{
				C_REG		= 15,
				C_RAJ		= 52,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС В ОДЕСЬКІЙ ОБЛАСТІ, МАЛИНОВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ",
				NAME_RAJ	= "МАЛИНОВСЬКИЙ Р-Н М.ОДЕСИ",
				T_STI		= 2,
				Edrpou		= "44069166",
				Address 	= "65098, М.ОДЕСА, ПЛОЩА ДЕРЕВ'ЯНКА, 1"
			},
			new DpiDepartment
			{
				C_REG		= 20,
				C_RAJ		= 4,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,БОГОДУХІВСЬКА ДПІ(БОГОДУХІВСЬКИЙ РАЙОН)",
				NAME_RAJ	= "БОГОДУХІВСЬКИЙ Р-Н",
				T_STI		= 6,
				Edrpou		= "43983495",
				Address 	= "62103, М.БОГОДУХIВ, ВУЛ. МIЛIЦЕЙСЬКА, 2 А"
			},
			new DpiDepartment
			{
				C_REG		= 20,
				C_RAJ		= 6,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ВАЛКІВСЬКА ДПІ(ВАЛКІВСЬКИЙ РАЙОН)",
				NAME_RAJ	= "ВАЛКІВСЬКИЙ Р-Н",
				T_STI		= 6,
				Edrpou		= "43983495",
				Address 	= "63002, М.ВАЛКИ, ВУЛ. ПУШКIНА, 26"
			},
			new DpiDepartment
			{
				C_REG		= 20,
				C_RAJ		= 44,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ВАЛКІВСЬКА ДПІ(КОЛОМАЦЬКИЙ РАЙОН)",
				NAME_RAJ	= "КОЛОМАЦЬКИЙ Р-Н",
				T_STI		= 6,
				Edrpou		= "43983495",
				Address 	= "63002, М.ВАЛКИ, ВУЛ. ПУШКIНА, 26"
			},
			new DpiDepartment
			{
				C_REG		= 20,
				C_RAJ		= 5,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,БОРІВСЬКА ДПІ(БОРІВСЬКИЙ РАЙОН)",
				NAME_RAJ	= "БОРІВСЬКИЙ Р-Н",
				T_STI		= 6,
				Edrpou		= "43983495",
				Address 	= "63801, СМТ.БОРОВА, ВУЛ. МИРУ, 19"
			},
			new DpiDepartment
			{
				C_REG		= 20,
				C_RAJ		= 20,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,НОВОВОДОЛАЗЬКА ДПІ(НОВОВОДОЛАЗЬКИЙ РАЙОН)",
				NAME_RAJ	= "НОВОВОДОЛАЗЬКИЙ Р-Н",
				T_STI		= 6,
				Edrpou		= "43983495",
				Address 	= "63202, СМТ.НОВА ВОДОЛАГА, ВУЛ. ВОСКРЕСIНСЬКА , 3"
			},
			new DpiDepartment
			{
				C_REG		= 20,
				C_RAJ		= 21,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ПЕРВОМАЙСЬКА ДПІ(ПЕРВОМАЙСЬКИЙ РАЙОН)",
				NAME_RAJ	= "ПЕРВОМАЙСЬКИЙ Р-Н",
				T_STI		= 6,
				Edrpou		= "43983495",
				Address 	= "64107, М.ПЕРВОМАЙСЬКИЙ, ВУЛ. РИНКОВА, БУД.25"
			},
			new DpiDepartment
			{
				C_REG		= 20,
				C_RAJ		= 28,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ПЕРВОМАЙСЬКА ДПІ(М.ПЕРВОМАЙСЬКИЙ)",
				NAME_RAJ	= "М.ПЕРВОМАЙСЬКИЙ",
				T_STI		= 6,
				Edrpou		= "43983495",
				Address 	= "64107, М.ПЕРВОМАЙСЬКИЙ, ВУЛ. РИНКОВА, БУД.25"
			},
			new DpiDepartment
			{
				C_REG		= 20,
				C_RAJ		= 8,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ВОВЧАНСЬКА ДПІ(ВОВЧАНСЬКИЙ РАЙОН)",
				NAME_RAJ	= "ВОВЧАНСЬКИЙ Р-Н",
				T_STI		= 6,
				Edrpou		= "43983495",
				Address 	= "62503, М.ВОВЧАНСЬК, ВУЛ. ШЕВЧЕНКА, 2"
			},
			new DpiDepartment
			{
				C_REG		= 20,
				C_RAJ		= 9,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ЗМІЇВСЬКА ДПІ(ЗМІЇВСЬКИЙ РАЙОН)",
				NAME_RAJ	= "ЗМІЇВСЬКИЙ Р-Н",
				T_STI		= 6,
				Edrpou		= "43983495",
				Address 	= "63404, М.ЗМIЇВ, ВУЛ. АДМIНIСТРАТИВНА, 10 А"
			},
			new DpiDepartment
			{
				C_REG		= 23,
				C_RAJ		= 25,
				NAME_STI	= "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЧЕРКАСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЧЕРКАСЬКИЙ Р-Н)",
				NAME_RAJ	= "ЧЕРКАСЬКИЙ Р-Н",
				T_STI		= 6,
				Edrpou		= "44131663",
				Address 	= "18002, М.ЧЕРКАСИ, ВУЛ. ХРЕЩАТИК, 235"
			}
		};
		/// <summary>
		/// Set only by Execute and read by GetUserConnection, so Execute must run before any
		/// database work.
		/// </summary>
		private string _userDbPath;

		/// <summary>
		/// Returns (0, null) when UpdateData finishes and commits, or (-1, exception) when anything
		/// inside it throws. Errors from building the path happen before the try block, so they
		/// reach the caller as exceptions instead.
		/// </summary>
		public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
		{
			_userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");
			try
			{
				UpdateData();
			}
			catch (Exception ex)
			{
				// Any exception that escapes UpdateData leaves its transaction uncommitted, so
				// disposing it rolls back all changes made in this run.
				return new Tuple<int, Exception>(-1, ex);
			}
			return new Tuple<int, Exception>(0, null);
		}

		/// <summary>
		/// Opens a new connection on every call. UpdateData calls it once and disposes the
		/// connection when it ends.
		/// </summary>
		private SQLiteConnection GetUserConnection()
		{
			return ConnectionHelper.Open(_userDbPath);
		}

		/// <summary>
		/// Runs every delete, update and insert in one transaction that is committed only at the
		/// end. A failure inside one of the inner try blocks is caught, so that item is left as it
		/// was and the loop goes on. A failure outside them, such as in the SELECT or in reading
		/// its columns, ends the method and the whole run is rolled back.
		/// </summary>
		private void UpdateData()
		{
			// The using statements dispose the commands first, then the transaction, then the
			// connection. A transaction disposed without Commit is rolled back.
			using (var conn = GetUserConnection())
			using (var trans = conn.BeginTransaction())
			using (var selectDepartment = conn.CreateCommand())
			using (var deleteDepartment = conn.CreateCommand())
			using (var removeInspection = conn.CreateCommand())
			using (var updateInspection = conn.CreateCommand())
			using (var insertDepartment = conn.CreateCommand())
			using (var updateDepartment = conn.CreateCommand())
			{
				// Each command is given the same transaction, so all its changes commit or roll
				// back together.
				selectDepartment.Transaction = trans;
				// Looks up the stored row for one C_REG/C_RAJ pair. Both loops read only the first
				// row returned, taking its Edrpou and its ID.
				selectDepartment.CommandText = "SELECT * "
				                               + "FROM [GNAUDepartments] "
				                               + "WHERE [C_REG]=@C_REG "
				                               + "	AND [C_RAJ]=@C_RAJ;";
				selectDepartment.Parameters.AddRange(new[]
				{
					new SQLiteParameter
					{
						ParameterName	= "@C_REG",
						SourceColumn	= "C_REG",
						DbType			= DbType.Int32
					},
					new SQLiteParameter
					{
						ParameterName	= "@C_RAJ",
						SourceColumn	= "C_RAJ",
						DbType			= DbType.Int32
					}
				});

				// Used only by the removal pass, and only after removeInspection has run for the
				// same department.
				deleteDepartment.Transaction = trans;
				deleteDepartment.CommandText = "DELETE  "
				                               + "FROM [GNAUDepartments] "
				                               + "WHERE [C_REG]=@C_REG "
				                               + "	AND [C_RAJ]=@C_RAJ;";
				deleteDepartment.Parameters.AddRange(new[]
				{
					new SQLiteParameter
					{
						ParameterName	= "@C_REG",
						SourceColumn	= "C_REG",
						DbType			= DbType.Int32
					},
					new SQLiteParameter
					{
						ParameterName	= "@C_RAJ",
						SourceColumn	= "C_RAJ",
						DbType			= DbType.Int32
					}
				});

				removeInspection.Transaction = trans;
				// Clears both the inspection link and the copied code on every organisation that
				// points at a department ID, so none is left pointing at a row that is about to be
				// deleted.
				removeInspection.CommandText = "UPDATE [Organizations] "
				                               + "SET [InspectionId]=NULL, "
				                               + "	[GnauEdrpou]=NULL "
				                               + "WHERE [InspectionId]=@InspectionId;";
				removeInspection.Parameters.AddRange(new[]
				{
					new SQLiteParameter
					{
						ParameterName	= "@InspectionId",
						SourceColumn	= "InspectionId",
						DbType			= DbType.Int64
					}
				});

				updateInspection.Transaction = trans;
				// Rewrites the copied department code on organisations linked to the department
				// ID. The inspection link itself is kept.
				updateInspection.CommandText = "UPDATE [Organizations] "
				                               + "SET [GnauEdrpou]=@GnauEdrpou "
				                               + "WHERE [InspectionId]=@InspectionId;";
				updateInspection.Parameters.AddRange(new[]
				{
					new SQLiteParameter
					{
						ParameterName	= "@GnauEdrpou",
						SourceColumn	= "GnauEdrpou",
						DbType			= DbType.String,
						Size			= 10
					},
					new SQLiteParameter
					{
						ParameterName	= "@InspectionId",
						SourceColumn	= "InspectionId",
						DbType			= DbType.Int64
					}
				});

				insertDepartment.Transaction = trans;
				// Runs only when the SELECT found no row for the key. The INSERT does not set
				// AutoUpdate, so that column takes whatever default the table defines.
				insertDepartment.CommandText = "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) "
				                                + "VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";
				insertDepartment.Parameters.AddRange(new[]
				{
					new SQLiteParameter
					{
						ParameterName	= "@C_REG",
						SourceColumn	= "C_REG",
						DbType			= DbType.Int32
					},
					new SQLiteParameter
					{
						ParameterName	= "@C_RAJ",
						SourceColumn	= "C_RAJ",
						DbType			= DbType.Int32
					},
					new SQLiteParameter
					{
						ParameterName	= "@T_STI",
						SourceColumn	= "T_STI",
						DbType			= DbType.Int32
					},
					new SQLiteParameter
					{
						ParameterName	= "@C_STI",
						SourceColumn	= "C_STI",
						DbType			= DbType.String,
						Size			= 10
					},
					new SQLiteParameter
					{
						ParameterName	= "@NAME_STI",
						SourceColumn	= "NAME_STI",
						DbType			= DbType.String,
						Size			= 250
					},
					new SQLiteParameter
					{
						ParameterName	= "@NAME_RAJ",
						SourceColumn	= "NAME_RAJ",
						DbType			= DbType.String,
						Size			= 250
					},
					new SQLiteParameter
					{
						ParameterName	= "@Edrpou",
						SourceColumn	= "Edrpou",
						DbType			= DbType.String,
						Size			= 10
					},
					new SQLiteParameter
					{
						ParameterName	= "@Address",
						SourceColumn	= "Address",
						DbType			= DbType.String,
						Size			= 250
					}
				});

				updateDepartment.Transaction = trans;
				// The AutoUpdate condition makes rows with AutoUpdate false or NULL match nothing,
				// so the table's values are kept for those rows. No error is raised in that case.
				updateDepartment.CommandText = "UPDATE [GNAUDepartments] "
				                                + "SET [T_STI]=@T_STI, "
				                                + "	[C_STI]=@C_STI, "
				                                + "	[NAME_STI]=@NAME_STI, "
				                                + "	[NAME_RAJ]=@NAME_RAJ, "
				                                + "	[Edrpou]=@Edrpou, "
				                                + "	[Address]=@Address "
				                                + "WHERE [C_REG]=@C_REG "
				                                + "	AND [C_RAJ]=@C_RAJ "
				                                + "	AND [AutoUpdate];";
				updateDepartment.Parameters.AddRange(new[]
				{
					new SQLiteParameter
					{
						ParameterName	= "@T_STI",
						SourceColumn	= "T_STI",
						DbType			= DbType.Int32
					},
					new SQLiteParameter
					{
						ParameterName	= "@C_STI",
						SourceColumn	= "C_STI",
						DbType			= DbType.String,
						Size			= 10
					},
					new SQLiteParameter
					{
						ParameterName	= "@NAME_STI",
						SourceColumn	= "NAME_STI",
						DbType			= DbType.String,
						Size			= 250
					},
					new SQLiteParameter
					{
						ParameterName	= "@NAME_RAJ",
						SourceColumn	= "NAME_RAJ",
						DbType			= DbType.String,
						Size			= 250
					},
					new SQLiteParameter
					{
						ParameterName	= "@Edrpou",
						SourceColumn	= "Edrpou",
						DbType			= DbType.String,
						Size			= 10
					},
					new SQLiteParameter
					{
						ParameterName	= "@Address",
						SourceColumn	= "Address",
						DbType			= DbType.String,
						Size			= 250
					},
					new SQLiteParameter
					{
						ParameterName	= "@C_REG",
						SourceColumn	= "C_REG",
						DbType			= DbType.Int32
					},
					new SQLiteParameter
					{
						ParameterName	= "@C_RAJ",
						SourceColumn	= "C_RAJ",
						DbType			= DbType.Int32
					}
				});

                // Items are matched by key only. A key with no stored row, or with an empty
                // Edrpou, is skipped.
                foreach (var item in _remove)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    selectDepartment.Parameters["@C_REG"].Value = item.C_REG;
                    selectDepartment.Parameters["@C_RAJ"].Value = item.C_RAJ;
                    // Reset for each item so values from the previous item cannot carry over when
                    // the SELECT returns no row.
                    string currentEdrpou = null;
                    long id = 0;
                    using (var reader = selectDepartment.ExecuteReader())
                    {
                        if (reader == null)
                        {
                            continue;
                        }
                        if (reader.Read())
                        {
                            // Convert.ToString turns a NULL column into an empty string, so a row
                            // with no Edrpou looks the same as a missing row in the check below.
                            currentEdrpou = Convert.ToString(reader["Edrpou"]);
                            id = Convert.ToInt64(reader["ID"]);
                        }
                    }
                    // Skips keys with no row or no code. Only departments with a stored code have
                    // their organisations detached and the row deleted.
                    if (String.IsNullOrEmpty(currentEdrpou))
                    {
                        continue;
                    }
                    try
                    {
                        // Runs before the delete so the ID read above still identifies the
                        // department being removed.
                        removeInspection.Parameters["@InspectionId"].Value = id;
                        removeInspection.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        // The same key is used again to delete the department row. If this fails,
                        // the organisations already detached stay detached, because the
                        // transaction is still committed.
                        deleteDepartment.Parameters["@C_REG"].Value = item.C_REG;
                        deleteDepartment.Parameters["@C_RAJ"].Value = item.C_RAJ;
                        deleteDepartment.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                }

				// For each entry, an existing row is updated and the loop continues; otherwise a
				// new row is inserted. Entries never delete rows.
				foreach (var item in _renew)
				{
				    if (item == null)
				    {
				        continue;
				    }
				    selectDepartment.Parameters["@C_REG"].Value = item.C_REG;
                    selectDepartment.Parameters["@C_RAJ"].Value = item.C_RAJ;
				    string currentEdrpou = null;
				    long id = 0;
                    using (var reader = selectDepartment.ExecuteReader())
                    {
                        if (reader == null)
                        {
                            continue;
                        }
                        if (reader.Read())
                        {
                            currentEdrpou = Convert.ToString(reader["Edrpou"]);
                            id = Convert.ToInt64(reader["ID"]);
                        }
                    }
                    // A null value here means the SELECT returned no row. A row whose Edrpou is
                    // NULL reads as an empty string, so it takes the update path rather than the
                    // insert path.
                    if (currentEdrpou != null)
					{
                        // Uses an ordinal, case-sensitive comparison. For example, if the stored
                        // code differs from "44118658" for key (4, 26) and the row's ID is 17,
                        // every organisation with InspectionId 17 gets "44118658". This step does
                        // not check AutoUpdate, so it runs even when the department row itself is
                        // left unchanged.
                        if (String.CompareOrdinal(item.Edrpou, currentEdrpou) != 0)
                        {
                            try
                            {
                                updateInspection.Parameters["@GnauEdrpou"].Value = item.Edrpou;
                                updateInspection.Parameters["@InspectionId"].Value = id;
                                updateInspection.ExecuteNonQuery();
                            }
                            catch (Exception)
                            {
                            }  
                        }
                        // Every value is rewritten, even when only the code changed. The
                        // AutoUpdate condition in the SQL decides whether the row is actually
                        // changed.
                        try
                        {
                            updateDepartment.Parameters["@C_STI"].Value = item.C_STI;
                            updateDepartment.Parameters["@NAME_STI"].Value = item.NAME_STI;
                            updateDepartment.Parameters["@C_REG"].Value = item.C_REG;
                            updateDepartment.Parameters["@C_RAJ"].Value = item.C_RAJ;
                            updateDepartment.Parameters["@NAME_RAJ"].Value = item.NAME_RAJ;
                            updateDepartment.Parameters["@T_STI"].Value = item.T_STI;
                            updateDepartment.Parameters["@Edrpou"].Value = item.Edrpou;
                            updateDepartment.Parameters["@Address"].Value = item.Address;
                            updateDepartment.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                        }
					    // Skips the insert below, since a row for this key already exists.
					    continue;
					}
                    // A failed insert, for example one that breaks a table constraint, is caught,
                    // so that entry is left out and the loop goes on.
                    try
                    {
                        insertDepartment.Parameters["@C_STI"].Value = item.C_STI;
                        insertDepartment.Parameters["@NAME_STI"].Value = item.NAME_STI;
                        insertDepartment.Parameters["@C_REG"].Value = item.C_REG;
                        insertDepartment.Parameters["@C_RAJ"].Value = item.C_RAJ;
                        insertDepartment.Parameters["@NAME_RAJ"].Value = item.NAME_RAJ;
                        insertDepartment.Parameters["@T_STI"].Value = item.T_STI;
                        insertDepartment.Parameters["@Edrpou"].Value = item.Edrpou;
                        insertDepartment.Parameters["@Address"].Value = item.Address;
                        insertDepartment.ExecuteNonQuery();
                    }
				    catch (Exception)
				    {
				    }
				}
				// Reached only when no exception has escaped the loops. This single commit makes
				// every change from both passes permanent at once.
				trans.Commit();
			}
		}
	}
}
