/*
 * Applies a fixed set of corrections to the GNAUDepartments table of a user OLE DB database and
 * keeps the Organizations table in step with them. Execute stores the database path, runs
 * UpdateData, and turns any exception that escapes into a -1 result code. UpdateData opens one
 * connection and one transaction, prepares six parameterised commands once, and then walks two
 * hard-coded lists. For entries in _remove, organizations bearing the department's Edrpou are
 * detached before the department row is deleted. Entries in _renew update an existing row matched
 * on (C_REG, C_RAJ), or insert a new one. Errors in individual write statements are swallowed,
 * while a failure during a lookup aborts the run before the single Commit at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace ExecutableUpdates
{
	/// <summary>
	/// Holds the data and state for one update run. Execute is the entry point and must be called
	/// first, because it sets the path that GetUserConnection reads.
	/// </summary>
	public class Program
	{
		/// <summary>
		/// Path of the user database, assigned by Execute and read by GetUserConnection. It is null
		/// until Execute runs, so UpdateData depends on being reached through Execute.
		/// </summary>
		private string _userDbPath;

		/// <summary>
		/// Keys (C_REG, C_RAJ) of departments to delete. As initialised it holds no entries, so the
		/// removal loop in UpdateData runs zero times and changes nothing. Any null entries added
		/// later are skipped by that loop.
		/// </summary>
		private readonly RemoveItem[] _remove = new RemoveItem[]
		{
		};

		/// <summary>
		/// Target state for departments, one entry per (C_REG, C_RAJ) pair; checked pair by pair,
		/// no pair occurs twice, so no entry overwrites another within a run. Entries with an empty
		/// Address are written as an empty string, not NULL. Several entries share one Edrpou, so
		/// one code can belong to many department rows. C_STI is not set in these initialisers; it
		/// is read from each DpiDepartment when the row is written.
		/// </summary>
		private readonly DpiDepartment[] _renew = new DpiDepartment[]
		{
			new DpiDepartment { C_REG = 4, C_RAJ = 9, NAME_STI = "НІКОПОЛЬСЬКА ОДПІ (ПОКРОВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "М.ПОКРОВ", T_STI = 6, Edrpou = "39634478", Address = "53300, М.ПОКРОВ, ВУЛ. ГОРЬКОГО, 7" },
			new DpiDepartment { C_REG = 4, C_RAJ = 12, NAME_STI = "ДНІПРОВСЬКА ОДПІ (М.СИНЕЛЬНИКОВЕ)", NAME_RAJ = "М.СИНЕЛЬНИКОВЕ", T_STI = 6, Edrpou = "39851937", Address = "52500, М.СИНЕЛЬНИКОВЕ, ВУЛ. ВОЇНIВ-АФГАНЦIВ, 2" },
			new DpiDepartment { C_REG = 4, C_RAJ = 17, NAME_STI = "ДНІПРОВСЬКА ОДПІ ГУ ДФС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ", NAME_RAJ = "ДНІПРОВСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "39851937", Address = "52005, СМТ.СЛОБОЖАНСЬКЕ, ВУЛ. ТЕПЛИЧНА, 13" },
			new DpiDepartment { C_REG = 4, C_RAJ = 29, NAME_STI = "СИНЕЛЬНИКІВСЬКЕ ВІДДІЛЕННЯ ДНІПРОВСЬКОЇ ОДПІ", NAME_RAJ = "СИНЕЛЬНИКІВСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "39851937", Address = "52500, М.СИНЕЛЬНИКОВЕ, ВУЛ. ВОЇНIВ-АФГАНЦIВ, 2" },
			new DpiDepartment { C_REG = 4, C_RAJ = 30, NAME_STI = "СОЛОНЯНСЬКЕ ВІДДІЛЕННЯ ДНІПРОВСЬКОЇ ОДПІ", NAME_RAJ = "СОЛОНЯНСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "39851937", Address = "52400, СМТ.СОЛОНЕ, ВУЛ. ГАГАРIНА, 12А" },
			new DpiDepartment { C_REG = 4, C_RAJ = 61, NAME_STI = "ДПІ В АМУР-НИЖНЬОДНІПРОВСЬКОМУ РАЙОНІ М.ДНІПРА", NAME_RAJ = "АМУР-НИЖНЬОДНІПРОВСЬКИЙ РАЙОН М.ДНІПРО", T_STI = 2, Edrpou = "39857263", Address = "49087, М.ДНIПРО, ПРОВ. УНIВЕРСАЛЬНИЙ ,12" },
			new DpiDepartment { C_REG = 4, C_RAJ = 62, NAME_STI = "ДПІ У ШЕВЧЕНКІВСЬКОМУ Р-НІ М.ДНІПРА", NAME_RAJ = "ШЕВЧЕНКІВСЬКИЙ РАЙОН М.ДНІПРО", T_STI = 2, Edrpou = "39734820", Address = "49061, М.ДНIПРО, ПР-Т БОГДАНА ХМЕЛЬНИЦЬКОГО, 25" },
			new DpiDepartment { C_REG = 4, C_RAJ = 63, NAME_STI = "ДПІ У СОБОРНОМУ Р-НІ М.ДНІПРА", NAME_RAJ = "СОБОРНИЙ Р-Н М.ДНІПРА", T_STI = 2, Edrpou = "39545734", Address = "49107, М.ДНIПРО, ВУЛ. ВИСОКОВОЛЬТНА, 24" },
			new DpiDepartment { C_REG = 4, C_RAJ = 64, NAME_STI = "ЛІВОБЕРЕЖНА ОДПІ М.ДНІПРА ГУ ДФС У ДНІПР. ОБЛ.", NAME_RAJ = "ІНДУСТРІАЛЬНИЙ РАЙОН М.ДНІПРО", T_STI = 6, Edrpou = "39499924", Address = "49026, М.ДНIПРО, ПР-Т СЛОБОЖАНСЬКИЙ, 95А" },
			new DpiDepartment { C_REG = 4, C_RAJ = 68, NAME_STI = "ЛІВОБЕРЕЖНА ОДПІ М.ДНІПРА ГУ ДФС (САМАРСЬКИЙ Р-Н)", NAME_RAJ = "САМАРСЬКИЙ РАЙОН М.ДНІПРО", T_STI = 6, Edrpou = "39499924", Address = "49026, М.ДНIПРО, ПР-Т СЛОБОЖАНСЬКИЙ, 95А" },
			new DpiDepartment { C_REG = 4, C_RAJ = 65, NAME_STI = "ДПІ У ЦЕНТРАЛЬНОМУ РАЙОНІ М.ДНІПРА", NAME_RAJ = "ЦЕНТРАЛЬНИЙ РАЙОН М.ДНІПРО", T_STI = 2, Edrpou = "39533006", Address = "49038, М.ДНIПРО, ВУЛ.КНЯГИНI ОЛЬГИ, 22" },
			new DpiDepartment { C_REG = 4, C_RAJ = 66, NAME_STI = "ДПІ У ЧЕЧЕЛІВСЬКОМУ РАЙОНІ М.ДНІПРА", NAME_RAJ = "ЧЕЧЕЛІВСЬКИЙ РАЙОН М.ДНІПРО", T_STI = 2, Edrpou = "39621406", Address = "49047, М.ДНIПРО, ВУЛ.ТЕАТРАЛЬНА, 1А" },
			new DpiDepartment { C_REG = 4, C_RAJ = 67, NAME_STI = "ДПІ У НОВОКОДАЦЬКОМУ РАЙОНІ М.ДНІПРА ГУ ДФС", NAME_RAJ = "НОВОКОДАЦЬКИЙ Р-Н М.ДНІПРО", T_STI = 2, Edrpou = "39497010", Address = "49047, М.ДНIПРО, ВУЛ.ТЕАТРАЛЬНА, 1А" },
			new DpiDepartment { C_REG = 5, C_RAJ = 2, NAME_STI = "БАХМУТСЬКА ОДПІ ГУ ДФС У ДОНЕЦЬКІЙ ОБЛАСТІ", NAME_RAJ = "М.БАХМУТ", T_STI = 6, Edrpou = "39884035", Address = "84500, М.БАХМУТ, ВУЛ.ВАСИЛЯ ПЕРШИНА, БУД. 8" },
			new DpiDepartment { C_REG = 5, C_RAJ = 3, NAME_STI = "БАХМУТСЬКА ОДПІ ГУ ДФС У ДОН.ОБЛ.(ГОРЛІВСЬКЕ ВІД-НЯ)", NAME_RAJ = "М.ГОРЛІВКА", T_STI = 6, Edrpou = "39884035", Address = "84500, М.БАХМУТ, ВУЛ.ВАСИЛЯ ПЕРШИНА, БУД. 8" },
			new DpiDepartment { C_REG = 5, C_RAJ = 5, NAME_STI = "БАХМУТСЬКА ОДПІ ГУ ДФС У ДОН.ОБЛ.(ТОРЕЦЬКЕ ВІД-НЯ)", NAME_RAJ = "М.ТОРЕЦЬК", T_STI = 6, Edrpou = "39884035", Address = "85200, М.ТОРЕЦЬК, ВУЛ. МАЯКОВСЬКОГО, БУД. 2А" },
			new DpiDepartment { C_REG = 5, C_RAJ = 31, NAME_STI = "БАХМУТСЬКА ОДПІ ГУ ДФС У ДОН. ОБЛ (БАХМУТСЬКИЙ Р-Н)", NAME_RAJ = "БАХМУТСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39884035", Address = "" },
			new DpiDepartment { C_REG = 5, C_RAJ = 71, NAME_STI = "БАХМУТСЬКА ОДПІ ГУ ДФС У ДОН.О.(ЦЕНТР-МІСЬК.Р.ГОРЛІВК)", NAME_RAJ = "ЦЕНТРАЛЬНО-МІСЬКИЙ Р-Н М.ГОРЛІВКА", T_STI = 6, Edrpou = "39884035", Address = "84500, М.БАХМУТ, ВУЛ.ВАСИЛЯ ПЕРШИНА, БУД. 8" },
			new DpiDepartment { C_REG = 5, C_RAJ = 72, NAME_STI = "БАХМУТСЬКА ОДПІ ГУ ДФС У ДОН.О.(КАЛІНІН.Р-Н М.ГОРЛІВК)", NAME_RAJ = "КАЛІНІНСЬКИЙ Р-Н М.ГОРЛІВКА", T_STI = 6, Edrpou = "39884035", Address = "84500, М.БАХМУТ, ВУЛ.ВАСИЛЯ ПЕРШИНА, БУД. 8" },
			new DpiDepartment { C_REG = 5, C_RAJ = 73, NAME_STI = "БАХМУТСЬКА ОДПІ ГУ ДФС У ДОН.О.(МИКИТІВ.Р-Н М.ГОРЛІВК)", NAME_RAJ = "МИКИТОВСЬКИЙ Р-Н М.ГОРЛІВКА", T_STI = 6, Edrpou = "39884035", Address = "84500, М.БАХМУТ, ВУЛ.ВАСИЛЯ ПЕРШИНА, БУД. 8" },
			new DpiDepartment { C_REG = 5, C_RAJ = 1, NAME_STI = "ПОКРОВСЬКА ОДПІ (М. АВДІЇВКА)", NAME_RAJ = "М.АВДІЇВКА", T_STI = 6, Edrpou = "39882614", Address = "" },
			new DpiDepartment { C_REG = 5, C_RAJ = 6, NAME_STI = "ПОКРОВСЬКА ОДПІ (МИРНОГРАДСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "М.МИРНОГРАД", T_STI = 6, Edrpou = "39882614", Address = "85322, М.МИРНОГРАД, ВУЛ.ЦЕНТРАЛЬНА, БУД. 19" },
			new DpiDepartment { C_REG = 5, C_RAJ = 16, NAME_STI = "ПОКРОВСЬКА ОДПІ ГУ ДФС У ДОНЕЦЬКІЙ ОБЛАСТІ", NAME_RAJ = "М.ПОКРОВСЬК", T_STI = 6, Edrpou = "39882614", Address = "85300, М.ПОКРОВСЬК, ВУЛ.ЄВРОПЕЙСЬКА, БУД. 1" },
			new DpiDepartment { C_REG = 5, C_RAJ = 18, NAME_STI = "ПОКРОВСЬКА ОДПІ (МАКІЇВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "М.МАКІЇВКА", T_STI = 6, Edrpou = "39882614", Address = "85300, М.ПОКРОВСЬК, ВУЛ.ЄВРОПЕЙСЬКА, БУД. 1" },
			new DpiDepartment { C_REG = 5, C_RAJ = 20, NAME_STI = "ПОКРОВСЬКА ОДПІ (М. НОВОГРОДІВКА)", NAME_RAJ = "М.НОВОГРОДІВКА", T_STI = 6, Edrpou = "39882614", Address = "" },
			new DpiDepartment { C_REG = 5, C_RAJ = 21, NAME_STI = "ПОКРОВСЬКА ОДПІ (СЕЛІДІВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "М.СЕЛИДОВЕ", T_STI = 6, Edrpou = "39882614", Address = "85400, М.СЕЛIДОВЕ, ВУЛ.ГОГОЛЯ, БУД. 1" },
			new DpiDepartment { C_REG = 5, C_RAJ = 28, NAME_STI = "ПОКРОВСЬКА ОДПІ (ЯСИНУВАТСЬКО-АВДІЇВСЬКЕ ВІДД-НЯ)", NAME_RAJ = "М.ЯСИНУВАТА", T_STI = 6, Edrpou = "39882614", Address = "85322, М.МИРНОГРАД, ВУЛ.ЦЕНТРАЛЬНА, БУД. 19" },
			new DpiDepartment { C_REG = 5, C_RAJ = 37, NAME_STI = "ПОКРОВСЬКА ОДПІ (ПОКРОВСЬКИЙ РАЙОН)", NAME_RAJ = "ПОКРОВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39882614", Address = "" },
			new DpiDepartment { C_REG = 5, C_RAJ = 45, NAME_STI = "ПОКРОВСЬКА ОДПІ (ЯСИНУВАТСЬКИЙ Р-Н)", NAME_RAJ = "ЯСИНУВАТСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39882614", Address = "" },
			new DpiDepartment { C_REG = 5, C_RAJ = 91, NAME_STI = "ПОКРОВСЬКА ОДПІ (ЦЕНТРАЛЬНО-МІСЬКИЙ Р-Н М. МАКІЇВКА)", NAME_RAJ = "ЦЕНТРАЛЬНО-МІСЬКИЙ Р-Н М.МАКІЇВКА", T_STI = 6, Edrpou = "39882614", Address = "" },
			new DpiDepartment { C_REG = 5, C_RAJ = 92, NAME_STI = "ПОКРОВСЬКА ОДПІ (ЧЕРВОНОГВАРДІЙСЬКИЙ Р-Н М. МАКІЇВКА", NAME_RAJ = "ЧЕРВОНОГВАРДІЙСЬКИЙ Р-Н М.МАКІЇВКА", T_STI = 6, Edrpou = "39882614", Address = "" },
			new DpiDepartment { C_REG = 5, C_RAJ = 93, NAME_STI = "ПОКРОВСЬКА ОДПІ (КІРОВСЬКИЙ Р-Н М. МАКІЇВКА)", NAME_RAJ = "КІРОВСЬКИЙ Р-Н М.МАКІЇВКА", T_STI = 6, Edrpou = "39882614", Address = "" },
			new DpiDepartment { C_REG = 5, C_RAJ = 94, NAME_STI = "ПОКРОВСЬКА ОДПІ (СОВЄТСЬКИЙ Р-Н М. МАКІЇВКА)", NAME_RAJ = "СОВЄТСЬКИЙ Р-Н М.МАКІЇВКА", T_STI = 6, Edrpou = "39882614", Address = "" },
			new DpiDepartment { C_REG = 5, C_RAJ = 95, NAME_STI = "ПОКРОВСЬКА ОДПІ (ГІРНИЦЬКИЙ Р-Н М. МАКІЇВКА)", NAME_RAJ = "ГІРНИЦЬКИЙ Р-Н М.МАКІЇВКА", T_STI = 6, Edrpou = "39882614", Address = "" },
			new DpiDepartment { C_REG = 5, C_RAJ = 62, NAME_STI = "МАРІУПОЛЬСЬКА ОДПІ (ЦЕНТРАЛЬНО-ДОНЕЦЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "ВОРОШИЛОВСЬКИЙ Р-Н М.ДОНЕЦЬК", T_STI = 6, Edrpou = "39883670", Address = "87549, М.МАРIУПОЛЬ, ВУЛ.КУЇНДЖI, БУД. 93" },
			new DpiDepartment { C_REG = 5, C_RAJ = 63, NAME_STI = "МАРІУПОЛЬСЬКА ОДПІ (СХІДНО-ДОНЕЦЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "КАЛІНІНСЬКИЙ Р-Н М.ДОНЕЦЬК", T_STI = 6, Edrpou = "39883670", Address = "87524, М.МАРIУПОЛЬ, ПР-Т МЕТАЛУРГIВ, БУД. 193" },
			new DpiDepartment { C_REG = 5, C_RAJ = 65, NAME_STI = "МАРІУПОЛЬСЬКА ОДПІ (КІРОВСЬКИЙ Р-Н М.ДОНЕЦЬК)", NAME_RAJ = "КІРОВСЬКИЙ Р-Н М.ДОНЕЦЬК", T_STI = 6, Edrpou = "39883670", Address = "" },
			new DpiDepartment { C_REG = 5, C_RAJ = 66, NAME_STI = "МАРІУПОЛЬСЬКА ОДПІ (ЗАХІДНО-ДОНЕЦЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "КУЙБИШЕВСЬКИЙ Р-Н М.ДОНЕЦЬК", T_STI = 6, Edrpou = "39883670", Address = "87524, М.МАРIУПОЛЬ, ПР-Т МЕТАЛУРГIВ, БУД. 193" },
			new DpiDepartment { C_REG = 5, C_RAJ = 67, NAME_STI = "МАРІУПОЛЬСЬКА ОДПІ (ЛЕНІНСЬКИЙ Р-Н М.ДОНЕЦЬК)", NAME_RAJ = "ЛЕНІНСЬКИЙ Р-Н М.ДОНЕЦЬК", T_STI = 6, Edrpou = "39883670", Address = "" },
			new DpiDepartment { C_REG = 5, C_RAJ = 68, NAME_STI = "МАРІУПОЛЬСЬКА ОДПІ (ПЕТРОВСЬКИЙ Р-Н М.ДОНЕЦЬК)", NAME_RAJ = "ПЕТРОВСЬКИЙ Р-Н М.ДОНЕЦЬК", T_STI = 6, Edrpou = "39883670", Address = "" },
			new DpiDepartment { C_REG = 5, C_RAJ = 81, NAME_STI = "МАРІУПОЛЬСЬКА ОДПІ ГУ ДФС У ДОН.ОБЛ(ЦЕНТРАЛЬНЕ ВІД-НЯ)", NAME_RAJ = "ЦЕНТРАЛЬНИЙ Р-Н М.МАРІУПОЛЬ", T_STI = 6, Edrpou = "39883670", Address = "87549, М.МАРIУПОЛЬ, ВУЛ.КУЇНДЖI, БУД. 93" },
			new DpiDepartment { C_REG = 5, C_RAJ = 82, NAME_STI = "МАРІУПОЛЬСЬКА ОДПІ ГУ ДФС У ДОН.ОБЛ(КАЛЬМІУСЬКЕ ВІД-НЯ", NAME_RAJ = "КАЛЬМІУСЬКИЙ Р-Н М.МАРІУПОЛЬ", T_STI = 6, Edrpou = "39883670", Address = "87524, М.МАРIУПОЛЬ, ПР-Т МЕТАЛУРГIВ, БУД. 193" },
			new DpiDepartment { C_REG = 5, C_RAJ = 83, NAME_STI = "МАРІУПОЛЬСЬКА ОДПІ ГУ ДФС У ДОН.ОБЛ(ЛІВОБЕРЕЖНЕ ВІД-НЯ", NAME_RAJ = "ЛІВОБЕРЕЖНИЙ Р-Н М.МАРІУПОЛЬ", T_STI = 6, Edrpou = "39883670", Address = "87526, М.МАРIУПОЛЬ, ВУЛ. 130 ТАГАНРОЗЬКОЇ ДИВIЗIЇ, БУД. 114" },
			new DpiDepartment { C_REG = 5, C_RAJ = 84, NAME_STI = "МАРІУПОЛЬСЬКА ОДПІ ГУ ДФС У ДОН.ОБЛ(ПРИМОРСЬКЕ ВІД-НЯ)", NAME_RAJ = "ПРИМОРСЬКИЙ Р-Н М.МАРІУПОЛЬ", T_STI = 6, Edrpou = "39883670", Address = "87549, М.МАРIУПОЛЬ, ВУЛ.КУЇНДЖI, БУД. 93" },
			new DpiDepartment { C_REG = 5, C_RAJ = 17, NAME_STI = "СЛОВ'ЯНСЬКА ОДПІ ГУ ДФС У ДОН.ОБЛ.(ЛИМАНСЬКЕ ВІД)", NAME_RAJ = "М.ЛИМАН", T_STI = 6, Edrpou = "39883094", Address = "84400, М.ЛИМАН, ВУЛ. ПУШКIНА, БУД. 12А" },
			new DpiDepartment { C_REG = 5, C_RAJ = 34, NAME_STI = "МАНГУСЬКА ОДПІ ГУ ДФС У ДОН ОБЛ.(НІКОЛЬСЬКЕ ВІД-НЯ)", NAME_RAJ = "НІКОЛЬСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39885059", Address = "87000, М.НIКОЛЬСЬКЕ, ВУЛ.СВОБОДИ, БУД. 128" },
			new DpiDepartment { C_REG = 8, C_RAJ = 10, NAME_STI = "ПОЛОГІВСЬКА ОДПІ ГУ ДФС (БІЛЬМАЦЬКЕ ВІД-НЯ)", NAME_RAJ = "БІЛЬМАЦЬКИЙ РАЙОН", T_STI = 6, Edrpou = "39490675", Address = "71001, СМТ. БIЛЬМАК, ВУЛ. ЦЕНТРАЛЬНА, 49" },
			new DpiDepartment { C_REG = 8, C_RAJ = 15, NAME_STI = "ПОЛОГІВСЬКА ОДПІ ГУ ДФС У ЗАПОРІЗЬКІЙ ОБЛ.", NAME_RAJ = "ПОЛОГІВСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "39490675", Address = "70600, М.ПОЛОГИ ВУЛ. I.ЧЕБЕРКА, 9" },
			new DpiDepartment { C_REG = 8, C_RAJ = 18, NAME_STI = "ПОЛОГІВСЬКА ОДПІ ГУ ДФС (РОЗІВСЬКЕ ВІД-НЯ)", NAME_RAJ = "РОЗІВСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "39490675", Address = "70300, СМТ.РОЗIВКА, ВУЛ. УКРАЇНСЬКА, 19" },
			new DpiDepartment { C_REG = 8, C_RAJ = 17, NAME_STI = "БЕРДЯНСЬКА ОДПІ ГУ ДФС (ПРИМОРСЬКЕ ВІД-НЯ)", NAME_RAJ = "ПРИМОРСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "39500075", Address = "72100, М.ПРИМОРСЬК, ВУЛ. СОБОРНА, 63" },
			new DpiDepartment { C_REG = 14, C_RAJ = 2, NAME_STI = "ДПІ В ІНГУЛЬСЬКОМУ Р-НІ М.МИКОЛАЄВА ГУ ДФС У МИК. ОБЛ.", NAME_RAJ = "ІНГУЛЬСЬКИЙ Р-Н М.МИКОЛАЇВ", T_STI = 2, Edrpou = "39549880", Address = "54028, М.МИКОЛАЇВ, ВУЛ. ГМИРЬОВА, 1" },
			new DpiDepartment { C_REG = 14, C_RAJ = 5, NAME_STI = "ДПІ В ІНГУЛЬСЬКОМУ Р-НІ М. МИКОЛАЄВА (КОРАБЕЛЬНИЙ Р-Н)", NAME_RAJ = "КОРАБЕЛЬНИЙ Р-Н М.МИКОЛАЇВ", T_STI = 2, Edrpou = "39549880", Address = "54052, М.МИКОЛАЇВ, ВУЛ. АРТЕМА, 1-А" },
			new DpiDepartment { C_REG = 15, C_RAJ = 3, NAME_STI = "ЧОРНОМОРСЬКА ОДПІ ГУ ДФС В ОДЕСЬКІЙ ОБЛАСТІ", NAME_RAJ = "М.ЧОРНОМОРСЬК", T_STI = 6, Edrpou = "39551135", Address = "68001, ОДЕСЬКА ОБЛАСТЬ, М.ЧОРНОМОРСЬК, ВУЛ. ШЕВЧЕНКА, 3" },
			new DpiDepartment { C_REG = 15, C_RAJ = 5, NAME_STI = "ЧОРНОМОРСЬКА ОДПІ ГУ ДФС (Б-ДНІСТРОВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "М.БІЛГОРОД-ДНІСТРОВСЬКИЙ", T_STI = 6, Edrpou = "39551135", Address = "67701, М.БIЛГОРОД-ДНIСТРОВСЬКИЙ, ВУЛ. МОСКОВСЬКА, 18А" },
			new DpiDepartment { C_REG = 15, C_RAJ = 12, NAME_STI = "ЧОРНОМОРСЬКА ОДПІ ГУ ДФС (Б-ДНІСТРОВСЬКИЙ РАЙОН)", NAME_RAJ = "БІЛГОРОД-ДНІСТРОВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39551135", Address = "67701, М.БIЛГОРОД-ДНIСТРОВСЬКИЙ, ВУЛ. МОСКОВСЬКА, 18А" },
			new DpiDepartment { C_REG = 15, C_RAJ = 21, NAME_STI = "ЧОРНОМОРСЬКА ОДПІ ГУ ДФС (ОВІДІОПОЛЬСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "ОВІДІОПОЛЬСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "39551135", Address = "67801, СМТ.ОВIДIОПОЛЬ, ВУЛ. ТАРАСА ШЕВЧЕНКА, 214" },
			new DpiDepartment { C_REG = 15, C_RAJ = 4, NAME_STI = "ПОДІЛЬСЬКА ОДПІ ГУ ДФС В ОДЕСЬКІЙ ОБЛАСТІ", NAME_RAJ = "М.ПОДІЛЬСЬК", T_STI = 6, Edrpou = "39487903", Address = "66304, М.ПОДIЛЬСЬК, ВУЛ. МЕЛЬНИЧЕНКА, 126" },
			new DpiDepartment { C_REG = 15, C_RAJ = 6, NAME_STI = "ПОДІЛЬСЬКА ОДПІ ГУ ДФС (АНАНЬЇВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "АНАНЬЇВСЬКИЙ РАЙОН/М.АНАНЬЇВ", T_STI = 6, Edrpou = "39487903", Address = "66400, М.АНАНЬЇВ, ВУЛ. ВИНОГРАДОВА, 21" },
			new DpiDepartment { C_REG = 15, C_RAJ = 8, NAME_STI = "ПОДІЛЬСЬКА ОДПІ ГУ ДФС (БАЛТСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "БАЛТСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39487903", Address = "66101, М.БАЛТА, ВУЛ. КОТОВСЬКОГО, 195" },
			new DpiDepartment { C_REG = 15, C_RAJ = 18, NAME_STI = "ПОДІЛЬСЬКА ОДПІ ГУ ДФС (КОДИМСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "КОДИМСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39487903", Address = "66000, М.КОДИМА, ВУЛ.ЛЕНIНА, 60" },
			new DpiDepartment { C_REG = 15, C_RAJ = 19, NAME_STI = "ПОДІЛЬСЬКА ОДПІ ГУ ДФС (ПОДІЛЬСЬКИЙ РАЙОН)", NAME_RAJ = "ПОДІЛЬСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "39487903", Address = "66304, М.ПОДIЛЬСЬК, ВУЛ. МЕЛЬНИЧЕНКА, 126" },
			new DpiDepartment { C_REG = 15, C_RAJ = 20, NAME_STI = "ПОДІЛЬСЬКА ОДПІ ГУ ДФС (ОКНЯНСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "ОКНЯНСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "39487903", Address = "67900, СМТ.ОКНИ, ВУЛ. ДЗЕРЖИНСЬКОГО, 7" },
			new DpiDepartment { C_REG = 15, C_RAJ = 22, NAME_STI = "ПОДІЛЬСЬКА ОДПІ ГУ ДФС (ЛЮБАШІВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "ЛЮБАШІВСЬКИЙ РАЙОН/СМТ ЛЮБАШІВКА", T_STI = 6, Edrpou = "39487903", Address = "66502, СМТ.ЛЮБАШIВКА, ВУЛ. ФРУНЗЕ, 11" },
			new DpiDepartment { C_REG = 15, C_RAJ = 26, NAME_STI = "ПОДІЛЬСЬКА ОДПІ ГУ ДФС (САВРАНСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "САВРАНСЬКИЙ РАЙОН/СМТ САВРАНЬ", T_STI = 6, Edrpou = "39487903", Address = "66200, СМТ.САВРАНЬ, ВУЛ. КАЛIНIНА, 41" },
			new DpiDepartment { C_REG = 15, C_RAJ = 10, NAME_STI = "ЛИМАНСЬКА ОДПІ ГУ ДФС (БЕРЕЗІВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "БЕРЕЗІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39526842", Address = "67300, М.БЕРЕЗIВКА, ВУЛ. ГЕНЕРЕЛА ПЛIЄВА, 21" },
			new DpiDepartment { C_REG = 15, C_RAJ = 14, NAME_STI = "ЛИМАНСЬКА ОДПІ ГУ ДФС (ІВАНІВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "ІВАНІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39526842", Address = "67200, СМТ.IВАНIВКА, ВУЛ. ЛЕНIНА, 96" },
			new DpiDepartment { C_REG = 15, C_RAJ = 17, NAME_STI = "ЛИМАНСЬКА ОДПІ ГУ ДФС В ОДЕСЬКІЙ ОБЛАСТІ", NAME_RAJ = "ЛИМАНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39526842", Address = "67500, СМТ.ДОБРОСЛАВ, ПР.40-РIЧЧЯ ВИЗВОЛЕННЯ, 2А" },
			new DpiDepartment { C_REG = 15, C_RAJ = 23, NAME_STI = "ЛИМАНСЬКА ОДПІ ГУ ДФС (МИКОЛАЇВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "МИКОЛАЇВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39526842", Address = "67000, СМТ.МИКОЛАЇВКА, ВУЛ. КАЛIНIНА, 55" },
			new DpiDepartment { C_REG = 15, C_RAJ = 31, NAME_STI = "ЛИМАНСЬКА ОДПІ ГУ ДФС (ШИРЯЇВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "ШИРЯЇВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39526842", Address = "66800, СМТ.ШИРЯЄВЕ, ВУЛ. ШКЛЯРУКА, 13" },
			new DpiDepartment { C_REG = 15, C_RAJ = 33, NAME_STI = "ЛИМАНСЬКА ОДПІ ГУ ДФС (ЮЖНЕНСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "М.ЮЖНЕ", T_STI = 6, Edrpou = "39526842", Address = "65481, М.ЮЖНЕ, ПР-Т. ЛЕНIНА, 7/1" },
			new DpiDepartment { C_REG = 15, C_RAJ = 24, NAME_STI = "РОЗДІЛЬНЯНСЬКА ОДПІ ГУ ДФС В ОДЕСЬКІЙ ОБЛАСТІ", NAME_RAJ = "РОЗДІЛЬНЯНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39486302", Address = "67400, М.РОЗДIЛЬНА, ВУЛ. ЇВРОПЕЙСЬКА, 37" },
			new DpiDepartment { C_REG = 15, C_RAJ = 30, NAME_STI = "РОЗДІЛЬНЯНСЬКА ОДПІ ГУ ДФС (ЗАХАРІВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "ЗАХАРІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39486302", Address = "66700, СМТ.ЗАХАРIВКА, ВУЛ. 1-ГО ТРАВНЯ, 37" },
			new DpiDepartment { C_REG = 17, C_RAJ = 18, NAME_STI = "САРНЕНСЬКА ОДПІ ГУ ДФС (ВАРАШСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "М.ВАРАШ", T_STI = 6, Edrpou = "39505120", Address = "34400, РIВНЕНСЬКА ОБЛ.М.ВАРАШ, М-Н БУДIВЕЛЬНИКIВ, 1" }
		};

		/// <summary>
		/// Runs the update against the database at userDbPath and reports the outcome as a pair: 0
		/// with a null exception on success, or -1 with the exception that escaped UpdateData.
		/// Nothing is rethrown, so the caller must inspect the tuple to learn of a failure.
		/// </summary>
		public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
		{
			// Must be stored before UpdateData runs, because GetUserConnection takes the path from
			// this field rather than from a parameter.
			_userDbPath = userDbPath;

			try
			{
				UpdateData();
			}
			catch (Exception ex)
			{
				// An exception thrown before Commit in UpdateData leaves the transaction disposed
				// without a commit, which rolls back every change made in this run.
				return new Tuple<int, Exception>(-1, ex);
			}

			return new Tuple<int, Exception>(0, null);
		}

		/// <summary>
		/// Opening is delegated to ConnectionHelper. The caller owns the returned connection and
		/// must dispose it, as UpdateData does with its using block.
		/// </summary>
		private OleDbConnection GetUserConnection()
		{
			return ConnectionHelper.Open(_userDbPath);
		} //GetUserConnection

		/// <summary>
		/// Does all the work inside one transaction: every command is bound to it, and it is
		/// committed only after both loops finish. The six commands are built once and reused for
		/// every item by changing parameter values, so each parameter must be reassigned before
		/// each execution.
		/// </summary>
		private void UpdateData()
		{
			using (var connection = GetUserConnection())
			{
				// Every command below sets its Transaction to this object. OLE DB refuses to run a
				// command on a connection with a pending local transaction unless the command is
				// linked to it.
				using (var transaction = connection.BeginTransaction())
				{
					// The six commands share one connection. They are disposed in reverse order of
					// creation when these blocks end, which happens before Commit is called.
					using (var dpiReloc = connection.CreateCommand())
					{
						using (var departmentRemove = connection.CreateCommand())
						{
							using (var organizationRemoveInspectionId = connection.CreateCommand())
							{
								using (var organizationEdrpou = connection.CreateCommand())
								{
									using (var departmentInsert = connection.CreateCommand())
									{
										using (var departmentUpdate = connection.CreateCommand())
										{
											dpiReloc.Transaction = transaction;
											// Looks up a department row by its key and is shared
											// by both loops. Only the first returned row is read,
											// so any further rows with the same key would be
											// ignored.
											dpiReloc.CommandText = "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=? AND [C_RAJ]=?;";
											var gpirelocMainStiParam1 = dpiReloc.CreateParameter();
											gpirelocMainStiParam1.ParameterName = "C_REG";
											gpirelocMainStiParam1.SourceColumn = "C_REG";
											gpirelocMainStiParam1.DbType = DbType.Int32;
											var gpirelocMainStiParam2 = dpiReloc.CreateParameter();
											gpirelocMainStiParam2.ParameterName = "C_RAJ";
											gpirelocMainStiParam2.SourceColumn = "C_RAJ";
											gpirelocMainStiParam2.DbType = DbType.Int32;
											// The OLE DB provider binds '?' markers by position,
											// not by ParameterName. The order passed to AddRange
											// must therefore match the order of the markers in
											// CommandText.
											dpiReloc.Parameters.AddRange(new[] { gpirelocMainStiParam1, gpirelocMainStiParam2 });

											// Uses the same key layout as the lookup but needs its
											// own parameter objects, because a parameter can
											// belong to only one command's collection.
											departmentRemove.Transaction = transaction;
											departmentRemove.CommandText = "DELETE FROM [GNAUDepartments] WHERE [C_REG]=? AND [C_RAJ]=?;";
											var departmentRemoveParam1 = departmentRemove.CreateParameter();
											departmentRemoveParam1.ParameterName = "C_REG";
											departmentRemoveParam1.SourceColumn = "C_REG";
											departmentRemoveParam1.DbType = DbType.Int32;
											var departmentRemoveParam2 = departmentRemove.CreateParameter();
											departmentRemoveParam2.ParameterName = "C_RAJ";
											departmentRemoveParam2.SourceColumn = "C_RAJ";
											departmentRemoveParam2.DbType = DbType.Int32;
											departmentRemove.Parameters.AddRange(new[] { departmentRemoveParam1, departmentRemoveParam2 });

											organizationRemoveInspectionId.Transaction = transaction;
											// Detaches organizations from a department by clearing
											// both InspectionId and GnauEdrpou. The match is on
											// GnauEdrpou alone, so every organization holding that
											// code is cleared, whichever department its
											// InspectionId points to.
											organizationRemoveInspectionId.CommandText = "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [GnauEdrpou]=?;";
											var organizationRemoveInspectionIdEdrpouParam = organizationRemoveInspectionId.CreateParameter();
											organizationRemoveInspectionIdEdrpouParam.ParameterName = "GnauEdrpou";
											organizationRemoveInspectionIdEdrpouParam.SourceColumn = "GnauEdrpou";
											organizationRemoveInspectionIdEdrpouParam.DbType = DbType.String;
											organizationRemoveInspectionIdEdrpouParam.Size = 10;
											organizationRemoveInspectionId.Parameters.AddRange(new[] { organizationRemoveInspectionIdEdrpouParam });

											organizationEdrpou.Transaction = transaction;
											// Moves organizations to a new code. Every
											// organization whose InspectionId equals the
											// department row's ID receives the given GnauEdrpou.
											organizationEdrpou.CommandText = "UPDATE [Organizations] SET [GnauEdrpou]=? WHERE [InspectionId]=?;";
											var organizationEdrpouEdrpouParam = organizationEdrpou.CreateParameter();
											organizationEdrpouEdrpouParam.ParameterName = "GnauEdrpou";
											organizationEdrpouEdrpouParam.SourceColumn = "GnauEdrpou";
											organizationEdrpouEdrpouParam.DbType = DbType.String;
											organizationEdrpouEdrpouParam.Size = 10;
											var organizationEdrpouIdParam = organizationEdrpou.CreateParameter();
											organizationEdrpouIdParam.ParameterName = "InspectionId";
											organizationEdrpouIdParam.SourceColumn = "InspectionId";
											// Int64 matches the Convert.ToInt64 read of the
											// department's ID column in the renewal loop.
											organizationEdrpouIdParam.DbType = DbType.Int64;
											organizationEdrpou.Parameters.AddRange(new[] { organizationEdrpouEdrpouParam, organizationEdrpouIdParam });

											departmentInsert.Transaction = transaction;
											// Inserts a row for a pair not yet in the table.
											// Parameters are added in the same order as the column
											// list, which positional binding relies on.
											departmentInsert.CommandText = "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (?,?,?,?,?,?,?,?);";
											var departmentInsertRegCodeParam = departmentInsert.CreateParameter();
											departmentInsertRegCodeParam.ParameterName = "C_REG";
											departmentInsertRegCodeParam.SourceColumn = "C_REG";
											departmentInsertRegCodeParam.DbType = DbType.Int32;
											var departmentInsertAreaCodeParam = departmentInsert.CreateParameter();
											departmentInsertAreaCodeParam.ParameterName = "C_RAJ";
											departmentInsertAreaCodeParam.SourceColumn = "C_RAJ";
											departmentInsertAreaCodeParam.DbType = DbType.Int32;
											var departmentInsertDpiTypeParam = departmentInsert.CreateParameter();
											departmentInsertDpiTypeParam.ParameterName = "T_STI";
											departmentInsertDpiTypeParam.SourceColumn = "T_STI";
											departmentInsertDpiTypeParam.DbType = DbType.Int32;
											var departmentInsertDpiCodeParam = departmentInsert.CreateParameter();
											departmentInsertDpiCodeParam.ParameterName = "C_STI";
											departmentInsertDpiCodeParam.SourceColumn = "C_STI";
											departmentInsertDpiCodeParam.DbType = DbType.String;
											departmentInsertDpiCodeParam.Size = 10;
											var departmentInsertDpiNameParam = departmentInsert.CreateParameter();
											departmentInsertDpiNameParam.ParameterName = "NAME_STI";
											departmentInsertDpiNameParam.SourceColumn = "NAME_STI";
											departmentInsertDpiNameParam.DbType = DbType.String;
											departmentInsertDpiNameParam.Size = 250;
											var departmentInsertAreaNameParam = departmentInsert.CreateParameter();
											departmentInsertAreaNameParam.ParameterName = "NAME_RAJ";
											departmentInsertAreaNameParam.SourceColumn = "NAME_RAJ";
											departmentInsertAreaNameParam.DbType = DbType.String;
											departmentInsertAreaNameParam.Size = 250;
											var departmentInsertEdrpouParam = departmentInsert.CreateParameter();
											departmentInsertEdrpouParam.ParameterName = "Edrpou";
											departmentInsertEdrpouParam.SourceColumn = "Edrpou";
											departmentInsertEdrpouParam.DbType = DbType.String;
											departmentInsertEdrpouParam.Size = 10;
											var departmentInsertAddressParam = departmentInsert.CreateParameter();
											departmentInsertAddressParam.ParameterName = "Address";
											departmentInsertAddressParam.SourceColumn = "Address";
											departmentInsertAddressParam.DbType = DbType.String;
											departmentInsertAddressParam.Size = 250;
											departmentInsert.Parameters.AddRange(new[] { departmentInsertRegCodeParam, departmentInsertAreaCodeParam, departmentInsertDpiTypeParam, departmentInsertDpiCodeParam, departmentInsertDpiNameParam, departmentInsertAreaNameParam, departmentInsertEdrpouParam, departmentInsertAddressParam });

											departmentUpdate.Transaction = transaction;
											// Rewrites all non-key columns of the row that matches
											// the key. The key columns C_REG and C_RAJ are used
											// only in WHERE and are never changed.
											departmentUpdate.CommandText = "UPDATE [GNAUDepartments] SET [T_STI]=?, [C_STI]=?, [NAME_STI]=?, [NAME_RAJ]=?, [Edrpou]=?, [Address]=? WHERE [C_REG]=? AND [C_RAJ]=?;";
											var gpirelocUpdateRegCodeParam = departmentUpdate.CreateParameter();
											gpirelocUpdateRegCodeParam.ParameterName = "C_REG";
											gpirelocUpdateRegCodeParam.SourceColumn = "C_REG";
											gpirelocUpdateRegCodeParam.DbType = DbType.Int32;
											var gpirelocUpdateAreaCodeParam = departmentUpdate.CreateParameter();
											gpirelocUpdateAreaCodeParam.ParameterName = "C_RAJ";
											gpirelocUpdateAreaCodeParam.SourceColumn = "C_RAJ";
											gpirelocUpdateAreaCodeParam.DbType = DbType.Int32;
											var gpirelocUpdateDpiTypeParam = departmentUpdate.CreateParameter();
											gpirelocUpdateDpiTypeParam.ParameterName = "T_STI";
											gpirelocUpdateDpiTypeParam.SourceColumn = "T_STI";
											gpirelocUpdateDpiTypeParam.DbType = DbType.Int32;
											var gpirelocUpdateDpiCodeParam = departmentUpdate.CreateParameter();
											gpirelocUpdateDpiCodeParam.ParameterName = "C_STI";
											gpirelocUpdateDpiCodeParam.SourceColumn = "C_STI";
											gpirelocUpdateDpiCodeParam.DbType = DbType.String;
											gpirelocUpdateDpiCodeParam.Size = 10;
											var gpirelocUpdateDpiNameParam = departmentUpdate.CreateParameter();
											gpirelocUpdateDpiNameParam.ParameterName = "NAME_STI";
											gpirelocUpdateDpiNameParam.SourceColumn = "NAME_STI";
											gpirelocUpdateDpiNameParam.DbType = DbType.String;
											gpirelocUpdateDpiNameParam.Size = 250;
											var gpirelocUpdateAreaNameParam = departmentUpdate.CreateParameter();
											gpirelocUpdateAreaNameParam.ParameterName = "NAME_RAJ";
											gpirelocUpdateAreaNameParam.SourceColumn = "NAME_RAJ";
											gpirelocUpdateAreaNameParam.DbType = DbType.String;
											gpirelocUpdateAreaNameParam.Size = 250;
											var gpirelocUpdateEdrpouParam = departmentUpdate.CreateParameter();
											gpirelocUpdateEdrpouParam.ParameterName = "Edrpou";
											gpirelocUpdateEdrpouParam.SourceColumn = "Edrpou";
											gpirelocUpdateEdrpouParam.DbType = DbType.String;
											gpirelocUpdateEdrpouParam.Size = 10;
											var gpirelocUpdateAddressParam = departmentUpdate.CreateParameter();
											gpirelocUpdateAddressParam.ParameterName = "Address";
											gpirelocUpdateAddressParam.SourceColumn = "Address";
											gpirelocUpdateAddressParam.DbType = DbType.String;
											gpirelocUpdateAddressParam.Size = 250;
											// The key parameters were created first but are added
											// last, because their WHERE markers follow the six SET
											// markers. Reordering this list would bind the key
											// values to T_STI and C_STI and select the wrong row.
											departmentUpdate.Parameters.AddRange(new[] { gpirelocUpdateDpiTypeParam, gpirelocUpdateDpiCodeParam, gpirelocUpdateDpiNameParam, gpirelocUpdateAreaNameParam, gpirelocUpdateEdrpouParam, gpirelocUpdateAddressParam, gpirelocUpdateRegCodeParam, gpirelocUpdateAreaCodeParam });

											// Removal runs before renewal. A pair listed in both
											// arrays would therefore be deleted first and then
											// inserted afresh by the second loop.
											foreach (var item in _remove)
											{
												// Null entries in the array are skipped rather than
												// dereferenced.
												if (item == null)
												{
													continue;
												}

												// Assigning Value on the parameter objects kept from
												// above rebinds the shared lookup command to this
												// entry.
												gpirelocMainStiParam1.Value = item.C_REG;
												gpirelocMainStiParam2.Value = item.C_RAJ;
												// Stays null when no row matches the pair.
												string gnauEdrpou = null;

												using (var dr = dpiReloc.ExecuteReader())
												{
													// A null reader is treated like a missing row. The
													// continue still disposes the reader through the
													// using block.
													if (dr == null)
													{
														continue;
													}

													if (dr.Read())
													{
														// Convert.ToString turns a DBNull value into an
														// empty string, so a row whose Edrpou is NULL yields
														// "" here.
														gnauEdrpou = Convert.ToString(dr["Edrpou"]);
													}
												}

												// Skips both a missing row and a row without an
												// Edrpou. In the second case the department row is
												// also left in place, because the delete below is
												// never reached.
												if (string.IsNullOrEmpty(gnauEdrpou))
												{
													continue;
												}

												// Organizations are detached before their department
												// row is deleted. Any exception here is caught and
												// ignored, so the delete still runs and the
												// transaction can still commit.
												try
												{
													organizationRemoveInspectionIdEdrpouParam.Value = gnauEdrpou;
													organizationRemoveInspectionId.ExecuteNonQuery();
												}
												catch (Exception)
												{
												}

												// Deletes by the same key used for the lookup.
												// Exceptions are swallowed in the same way as for
												// the statement above.
												try
												{
													departmentRemoveParam1.Value = item.C_REG;
													departmentRemoveParam2.Value = item.C_RAJ;
													departmentRemove.ExecuteNonQuery();
												}
												catch (Exception)
												{
												}
											}

											// Upsert loop: a found row is updated in place and a
											// missing one is inserted. Example: take the entry (4,
											// 9) with Edrpou "39634478". If the table holds that
											// pair with Edrpou "12345678" and ID 57, organizations
											// with InspectionId 57 get GnauEdrpou "39634478" and
											// the row is rewritten. If the pair is absent, a new
											// row is inserted with the entry's values.
											foreach (var item in _renew)
											{
												if (item == null)
												{
													continue;
												}

												// The same lookup command as in the removal loop;
												// its key values are overwritten here for this
												// entry.
												gpirelocMainStiParam1.Value = item.C_REG;
												gpirelocMainStiParam2.Value = item.C_RAJ;
												// Null means no row was found. A found row always
												// gives a non-null string, even when its Edrpou is
												// NULL.
												string gnauEdrpou = null;
												// Holds a meaningful value only when a row was read.
												// Otherwise it stays 0 and the insert path, which
												// does not use it, is taken.
												long inspectionId = 0L;

												// Disposing the reader at the end of this block
												// frees the connection before the write commands
												// below execute on it.
												using (var dr = dpiReloc.ExecuteReader())
												{
													if (dr == null)
													{
														continue;
													}

													if (dr.Read())
													{
														gnauEdrpou = Convert.ToString(dr["Edrpou"]);
														// A NULL in the ID column would make Convert.ToInt64
														// throw. That exception is not caught here, so it
														// reaches Execute and the whole run is rolled back.
														inspectionId = Convert.ToInt64(dr["ID"]);
													}
												}

												// Branch for an existing row. It ends with continue,
												// so the insert below runs only for pairs the lookup
												// did not find.
												if (gnauEdrpou != null)
												{
													// The comparison is ordinal, so any character
													// difference triggers re-pointing the organizations,
													// including a NULL stored code read as "". Equal
													// codes skip that statement.
													if (string.CompareOrdinal(item.Edrpou, gnauEdrpou) != 0)
													{
														try
														{
															// Organizations are matched on the department's ID,
															// not on their old GnauEdrpou. Those already holding
															// a different code are therefore moved as well.
															organizationEdrpouEdrpouParam.Value = item.Edrpou;
															organizationEdrpouIdParam.Value = inspectionId;
															organizationEdrpou.ExecuteNonQuery();
														}
														catch (Exception)
														{
														}
													}
													// Runs whether or not the code changed, so type,
													// C_STI, names, Edrpou and address are rewritten on
													// every run.
													try
													{
														// Values are assigned to parameter objects by
														// reference, so the order of these assignments does
														// not matter. Only the order in the Parameters
														// collection does.
														gpirelocUpdateDpiCodeParam.Value = item.C_STI;
														gpirelocUpdateDpiNameParam.Value = item.NAME_STI;
														gpirelocUpdateRegCodeParam.Value = item.C_REG;
														gpirelocUpdateAreaCodeParam.Value = item.C_RAJ;
														gpirelocUpdateAreaNameParam.Value = item.NAME_RAJ;
														gpirelocUpdateDpiTypeParam.Value = item.T_STI;
														gpirelocUpdateEdrpouParam.Value = item.Edrpou;
														gpirelocUpdateAddressParam.Value = item.Address;
														departmentUpdate.ExecuteNonQuery();
													}
													catch (Exception)
													{
													}

													continue;
												}

												// Reached only when the lookup found no row for the
												// pair, or the reader was null.
												try
												{
													// Writes the same item fields as the update, through
													// the insert command's own parameter objects.
													departmentInsertDpiCodeParam.Value = item.C_STI;
													departmentInsertDpiNameParam.Value = item.NAME_STI;
													departmentInsertRegCodeParam.Value = item.C_REG;
													departmentInsertAreaCodeParam.Value = item.C_RAJ;
													departmentInsertAreaNameParam.Value = item.NAME_RAJ;
													departmentInsertDpiTypeParam.Value = item.T_STI;
													departmentInsertEdrpouParam.Value = item.Edrpou;
													departmentInsertAddressParam.Value = item.Address;
													// Any exception from the insert is caught and
													// ignored, and the loop moves on to the next entry.
													departmentInsert.ExecuteNonQuery();
												}
												catch (Exception)
												{
												}
											}
										}
									}
								}
							}
						}
					}

					// Reached only after both loops finish and the commands are disposed. Because
					// per-statement errors are swallowed, the commit keeps whichever statements
					// succeeded. An exception from a lookup skips this line, and the transaction
					// is rolled back when disposed.
					transaction.Commit();
				}
			}
		} //UpdateData

	} //Program
} //ExecutableUpdates
