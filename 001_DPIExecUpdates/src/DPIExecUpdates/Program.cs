/*
 * Applies a fixed set of department changes to a SQLite user database and reports whether the run
 * got through. Execute works out the database path next to the given file, stores it in a field
 * and calls UpdateData. UpdateData opens one connection and one transaction and prepares
 * parameterized statements. It first walks _remove, detaching organizations and deleting
 * department rows. It then walks _renew, updating or inserting GNAUDepartments rows keyed by C_REG
 * and C_RAJ and relinking organizations whose department's Edrpou changes. All of it is committed
 * together at the end, so Execute must run first because GetUserConnection reads the path it
 * stores.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates
{
    /// <summary>
    /// Keeps the data for one update run in two fixed arrays and applies them in a set order:
    /// removals first, then renewals, all inside one transaction opened by UpdateData.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Department keys to delete: each item's C_REG and C_RAJ select the GNAUDepartments row to
        /// drop and, through that row's Edrpou, the organizations to detach. The array is empty, so
        /// the removal loop in UpdateData runs zero times and only the renew pass changes data.
        /// </summary>
        private readonly RemoveItem[] _remove = new RemoveItem[]
        { };

        /// <summary>
        /// Departments to write. Each entry is matched to a stored row by its C_REG and C_RAJ pair,
        /// and that row is updated when found or a new one inserted otherwise. No pair repeats in
        /// this list. If one did, the later entry would find the row the earlier one inserted in
        /// the same transaction and overwrite it. Many entries share one Edrpou, which matters
        /// wherever organizations are matched by Edrpou.
        /// </summary>
        private readonly DpiDepartment[] _renew = new DpiDepartment[]
        {
            new DpiDepartment
            {
               // C_REG and C_RAJ together are the lookup key for every department statement in
               // UpdateData. C_STI is not set in these initializers, so whatever DpiDepartment
               // leaves in that property is what gets written to the C_STI column.
               C_REG = 10,
               C_RAJ = 7,
               NAME_STI ="КИЄВО-СВЯТОШИНСЬКА ОДПІ (ВАСИЛЬКІВСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "ВАСИЛЬКІВСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39471029",
               Address = "08600, М.ВАСИЛЬКIВ, ВУЛ. ДЕКАБРИСТIВ, 45"
            },
            new DpiDepartment
            {
               C_REG = 10,
               C_RAJ = 13,
               NAME_STI ="КИЄВО-СВЯТОШИНСЬКА ОДПІ ГУ ДФС У КИЇВСЬКІЙ ОБЛАСТІ",
               NAME_RAJ = "КИЄВО-СВЯТОШИНСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39471029",
               Address = "08132, М.ВИШНЕВЕ, ВУЛ. ЛОМОНОСОВА, 34"
            },
            new DpiDepartment
            {
               C_REG = 10,
               C_RAJ = 16,
               NAME_STI ="КИЄВО-СВЯТОШИНСЬКА ОДПІ (ОБУХІВСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "ОБУХІВСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39471029",
               Address = "08703, М.ОБУХIВ, ВУЛ. КАШТАНОВА, 20"
            },
            new DpiDepartment
            {
               C_REG = 10,
               C_RAJ = 24,
               NAME_STI ="КИЄВО-СВЯТОШИНСЬКА ОДПІ (ФАСТІВСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "ФАСТІВСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39471029",
               Address = "08500, М.ФАСТIВ, ВУЛ. КИЇВСЬКА, 28"
            },
            new DpiDepartment
            {
               C_REG = 10,
               C_RAJ = 35,
               NAME_STI ="КИЄВО-СВЯТОШИНСЬКА ОДПІ (ФАСТІВСЬКЕ В. М.ФАСТІВ)",
               NAME_RAJ = "М.ФАСТІВ",
               T_STI = 6,
               Edrpou = "39471029",
               Address = "08500, М.ФАСТIВ, ВУЛ. КИЇВСЬКА, 28"
            },
            new DpiDepartment
            {
               C_REG = 10,
               C_RAJ = 37,
               NAME_STI ="КИЄВО-СВЯТОШИНСЬКА ОДПІ (ОБУХІВСЬКЕ В. М.ОБУХІВ)",
               NAME_RAJ = "М.ОБУХІВ",
               T_STI = 6,
               Edrpou = "39471029",
               Address = "08703, М.ОБУХIВ, ВУЛ. КАШТАНОВА, 20"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 2,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (СХІДНЕ ВІДДІЛЕННЯ М.АНТРАЦИТ)",
               NAME_RAJ = "М.АНТРАЦИТ",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "92905, М.КРЕМIННА, ВУЛ. ЦЕНТРАЛЬНА, 10"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 3,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (ПІВНІЧНЕ ВІДДІЛЕННЯ М.БРЯНКА)",
               NAME_RAJ = "М.БРЯНКА",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "92703, М. СТАРОБIЛЬСЬК, ВУЛ. ШЕВЧЕНКА, 8"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 4,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (ПІВНІЧНЕ ВІДДІЛЕННЯ М.СТАХАНОВ)",
               NAME_RAJ = "М.СТАХАНОВ",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "92703, М. СТАРОБIЛЬСЬК, ВУЛ. ШЕВЧЕНКА, 8"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 5,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (ПІВНІЧНЕ ВІДДІЛЕННЯ М.КІРОВСЬК)",
               NAME_RAJ = "М.КІРОВСЬК",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "92703, М. СТАРОБIЛЬСЬК, ВУЛ. ШЕВЧЕНКА, 8"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 6,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (ПІВНІЧНЕ ВІДДІЛЕННЯ М.АЛЧЕВСЬК)",
               NAME_RAJ = "М.АЛЧЕВСЬК",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "92703, М. СТАРОБIЛЬСЬК, ВУЛ. ШЕВЧЕНКА, 8"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 7,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (ПІВНІЧНЕ ВІДДІЛЕННЯ М.КРАСНОДОН)",
               NAME_RAJ = "М.КРАСНОДОН",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "92703, М. СТАРОБIЛЬСЬК, ВУЛ. ШЕВЧЕНКА, 8"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 8,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (СХІДНЕ ВІДДІЛЕННЯ М.КРАСНИЙ ЛУЧ)",
               NAME_RAJ = "М.КРАСНИЙ ЛУЧ",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "92905, М.КРЕМIННА, ВУЛ. ЦЕНТРАЛЬНА, 10"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 11,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (СХІДНЕ ВІДДІЛЕННЯ М.РОВЕНЬКИ)",
               NAME_RAJ = "М.РОВЕНЬКИ",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "92905, М.КРЕМIННА, ВУЛ. ЦЕНТРАЛЬНА, 10"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 13,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (СХІДНЕ ВІДДІЛЕННЯ М.СВЕРДЛОВСЬК)",
               NAME_RAJ = "М.СВЕРДЛОВСЬК",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "92905, М.КРЕМIННА, ВУЛ. ЦЕНТРАЛЬНА, 10"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 15,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (СХІДНЕ ВІДДІЛЕННЯ АНТРАЦИТІВСЬКИЙ Р-Н)",
               NAME_RAJ = "АНТРАЦИТІВСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "92905, М.КРЕМIННА, ВУЛ. ЦЕНТРАЛЬНА, 10"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 18,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (ПІВНІЧНЕ ВІДДІЛЕН. КРАСНОДОНСЬКИЙ Р-Н)",
               NAME_RAJ = "КРАСНОДОНСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "92703, М. СТАРОБIЛЬСЬК, ВУЛ. ШЕВЧЕНКА, 8"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 20,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (ПІВНІЧНЕ ВІДДІЛЕННЯ ЛУТУГИНСЬКИЙ Р-Н)",
               NAME_RAJ = "ЛУТУГИНСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "92703, М. СТАРОБIЛЬСЬК, ВУЛ. ШЕВЧЕНКА, 8"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 25,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (ПІВНІЧНЕ ВІДДІЛЕННЯ ПЕРЕВАЛЬСЬКИЙ Р-Н)",
               NAME_RAJ = "ПЕРЕВАЛЬСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "92703, М. СТАРОБIЛЬСЬК, ВУЛ. ШЕВЧЕНКА, 8"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 33,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (ЦЕНТРАЛЬНЕ ВІДДІЛЕННЯ АРТЕМІВСЬКИЙ Р-Н",
               NAME_RAJ = "АРТЕМІВСЬКИЙ Р-Н М.ЛУГАНСЬК",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "93400, М.СЄВЄРОДОНЕЦЬК, ВУЛ. ЕНЕРГЕТИКIВ, 72"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 34,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (ЦЕНТРАЛЬНЕ ВІДДІЛЕННЯ ЖОВТНЕВИЙ Р-Н)",
               NAME_RAJ = "ЖОВТНЕВИЙ Р-Н М.ЛУГАНСЬК",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "93400, М.СЄВЄРОДОНЕЦЬК, ВУЛ. ЕНЕРГЕТИКIВ, 72"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 35,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (КАМ'ЯНОБРОДСЬКИЙ Р-Н М.ЛУГАНСЬК)",
               NAME_RAJ = "КАМ'ЯНОБРОДСЬКИЙ Р-Н М.ЛУГАНСЬК",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "93113, М.ЛИСИЧАНСЬК, ВУЛ. IМ. В.СОСЮРИ, 347"
            },
            new DpiDepartment
            {
               C_REG = 12,
               C_RAJ = 36,
               NAME_STI ="ЛУГАНСЬКА ОДПІ (ЛЕНІНСЬКИЙ Р-Н М.ЛУГАНСЬК)",
               NAME_RAJ = "ЛЕНІНСЬКИЙ Р-Н М.ЛУГАНСЬК",
               T_STI = 6,
               Edrpou = "39892287",
               Address = "93113, М.ЛИСИЧАНСЬК, ВУЛ. IМ. В.СОСЮРИ, 347"
            },
            new DpiDepartment
            {
               C_REG = 19,
               C_RAJ = 1,
               NAME_STI ="БУЧАЦЬКА ОДПІ ГУ ДФС (БЕРЕЖАНСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "БЕРЕЖАНСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39515542",
               Address = "47501, М.БЕРЕЖАНИ, ВУЛ. ШЕВЧЕНКА, 15"
            },
            new DpiDepartment
            {
               C_REG = 19,
               C_RAJ = 7,
               NAME_STI ="БУЧАЦЬКА ОДПІ ГУ ДФС (ЗБОРІВСЬКЕ ВІДІЛЕННЯ)",
               NAME_RAJ = "ЗБОРІВСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39515542",
               Address = "47201, М.ЗБОРIВ, ВУЛ. Б.ХМЕЛЬНИЦЬКОГО, 42"
            },
            new DpiDepartment
            {
               C_REG = 19,
               C_RAJ = 8,
               NAME_STI ="БУЧАЦЬКА ОДПІ ГУ ДФС  (КОЗІВСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "КОЗІВСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39515542",
               Address = "47600, СМТ.КОЗОВА, ВУЛ. ГРУШЕВСЬКОГО, 48"
            },
            new DpiDepartment
            {
               C_REG = 19,
               C_RAJ = 13,
               NAME_STI ="БУЧАЦЬКА ОДПІ ГУ ДФС (ПІДГАЄЦЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "ПІДГАЄЦЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39515542",
               Address = "48000, М.ПIДГАЙЦI, ВУЛ. МАЙДАН НЕЗАЛЕЖНОСТI, 10/3"
            },
            new DpiDepartment
            {
               C_REG = 19,
               C_RAJ = 14,
               NAME_STI ="БУЧАЦЬКА ОДПІ ГУ ДФС (ТЕРЕБОВЛЯНСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "ТЕРЕБОВЛЯНСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39515542",
               Address = "48100, М.ТЕРЕБОВЛЯ, ВУЛ. ШЕВЧЕНКА, 26"
            },
            new DpiDepartment
            {
               C_REG = 19,
               C_RAJ = 21,
               NAME_STI ="БУЧАЦЬКА ОДПІ ГУ ДФС (М.БЕРЕЖАНИ)",
               NAME_RAJ = "М.БЕРЕЖАНИ",
               T_STI = 6,
               Edrpou = "39515542",
               Address = "47501, М.БЕРЕЖАНИ, ВУЛ. ШЕВЧЕНКА, 15"
            },
            new DpiDepartment
            {
               C_REG = 19,
               C_RAJ = 6,
               NAME_STI ="КРЕМЕНЕЦЬКА ОДПІ ГУ ДФС (ЗБАРАЗЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "ЗБАРАЗЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39556945",
               Address = "47302, М.ЗБАРАЖ, ВУЛ. Б.ХМЕЛЬНИЦЬКОГО, 1"
            },
            new DpiDepartment
            {
               C_REG = 19,
               C_RAJ = 10,
               NAME_STI ="КРЕМЕНЕЦЬКА ОДПІ ГУ ДФС (ЛАНОВЕЦЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "ЛАНОВЕЦЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39556945",
               Address = "47402, СМТ. ЛАНIВЦI, ВУЛ. НЕЗАЛЕЖНОСТI, 19А"
            },
            new DpiDepartment
            {
               C_REG = 19,
               C_RAJ = 12,
               NAME_STI ="КРЕМЕНЕЦЬКА ОДПІ ГУ ДФС (ПІДВОЛОЧИСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "ПІДВОЛОЧИСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39556945",
               Address = "47500, СМТ.ПIДВОЛОЧИСЬК, ВУЛ. ЗЕЛЕНА, 1"
            },
            new DpiDepartment
            {
               C_REG = 19,
               C_RAJ = 4,
               NAME_STI ="ЧОРТКІВСЬКА ОДПІ ГУ ДФС (ГУСЯТИНСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "ГУСЯТИНСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39550702",
               Address = "48201, СМТ.ГУСЯТИН, ВУЛ. СУХОДIЛЬСЬКА, 2a"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 4,
               NAME_STI ="СЛОБОЖАНСЬКА ОДПІ ГУ ДФС (БОГОДУХІВСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "БОГОДУХІВСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39859941",
               Address = "62103, М.БОГОДУХIВ, ВУЛ. МIЛIЦЕЙСЬКА, 2 a"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 17,
               NAME_STI ="СЛОБОЖАНСЬКА ОДПІ ГУ ДФС (КРАСНОКУТСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "КРАСНОКУТСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39859941",
               Address = "62002, СМТ.КРАСНОКУТСЬК, ВУЛ. МИРУ, 152"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 5,
               NAME_STI ="ІЗЮМСЬКА ОДПІ ГУ ДФС (БОРІВСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "БОРІВСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39799097",
               Address = "63800, СМТ.БОРОВА, ВУЛ. ЦЕНТРАЛЬНА, 1"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 6,
               NAME_STI ="ПІВДЕННА ОДПІ ГУ ДФС (ВАЛКІВСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "ВАЛКІВСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39856317",
               Address = "63002, М.ВАЛКИ, ВУЛ. СТАДIОННА, 1"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 12,
               NAME_STI ="ПІВДЕННА ОДПІ ГУ ДФС (ЗАЧЕПИЛІВСЬКИЙ Р-Н)",
               NAME_RAJ = "ЗАЧЕПИЛІВСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39856317",
               Address = "64401, М.КРАСНОГРАД, ВУЛ. КОРОЛЕНКА, 85"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 15,
               NAME_STI ="ПІВДЕННА ОДПІ ГУ ДФС (КЕГИЧІВСЬКИЙ Р-Н)",
               NAME_RAJ = "КЕГИЧІВСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39856317",
               Address = "64003, М.КРАСНОГРАД, ВУЛ. КОРОЛЕНКА, 85"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 20,
               NAME_STI ="ПІВДЕННА ОДПІ ГУ ДФС (НОВОВОДОЛАЗЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "НОВОВОДОЛАЗЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39856317",
               Address = "63202, СМТ.НОВА ВОДОЛАГА, ВУЛ. ВАСИЛЬКIВСЬКОГО СЕРГIЯ, 14"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 22,
               NAME_STI ="ПІВДЕННА ОДПІ ГУ ДФС (САХНОВЩИНСЬКИЙ Р-Н)",
               NAME_RAJ = "САХНОВЩИНСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39856317",
               Address = "64501, М.КРАСНОГРАД, ВУЛ. КОРОЛЕНКА, 85"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 44,
               NAME_STI ="ПІВДЕННА ОДПІ ГУ ДФС (КОЛОМАЦЬКИЙ Р-Н)",
               NAME_RAJ = "КОЛОМАЦЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39856317",
               Address = "63110, М.КРАСНОГРАД, ВУЛ. КОРОЛЕНКА, 85"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 9,
               NAME_STI ="ХАРКІВСЬКА ОДПІ ГУ ДФС (ЗМІЇВСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "ЗМІЇВСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39859695",
               Address = "63404, М.ЗМIЇВ, ВУЛ.АДМIНIСТРАТИВНА, 10 a"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 29,
               NAME_STI ="ХАРКІВСЬКА ОДПІ ГУ ДФС (ЧУГУЇВСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "М.ЧУГУЇВ",
               T_STI = 6,
               Edrpou = "39859695",
               Address = "63503, М.ЧУГУЇВ, ВУЛ.ГЕРОЇВ ЧОРНОБИЛЬЦIВ, 1А"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 41,
               NAME_STI ="ХАРКІВСЬКА ОДПІ ГУ ДФС (ПЕЧЕНІЗЬКИЙ Р-Н)",
               NAME_RAJ = "ПЕЧЕНІЗЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39859695",
               Address = "63503, М.ЧУГУЇВ, ВУЛ.ГЕРОЇВ ЧОРНОБИЛЬЦIВ, 1А"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 42,
               NAME_STI ="ХАРКІВСЬКА ОДПІ ГУ ДФС (ЛЮБОТИНСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "М. ЛЮБОТИН",
               T_STI = 6,
               Edrpou = "39859695",
               Address = "62433, М.ЛЮБОТИН, ВУЛ. УШАКОВА, 3"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 43,
               NAME_STI ="ХАРКІВСЬКА ОДПІ ГУ ДФС (ЧУГУЇВСЬКИЙ Р-Н)",
               NAME_RAJ = "ЧУГУЇВСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39859695",
               Address = "63503, М.ЧУГУЇВ, ВУЛ.ГЕРОЇВ ЧОРНОБИЛЬЦIВ, 1А"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 8,
               NAME_STI ="САЛТІВСЬКА ОДПІ ГУ ДФС (ВОВЧАНСЬКЕ ВІДДІЛЕННЯ)",
               NAME_RAJ = "ВОВЧАНСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39791428",
               Address = "62503, М.ВОВЧАНСЬК, ВУЛ. ГОГОЛЯ, 53"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 30,
               NAME_STI ="ЦЕНТРАЛЬНА ОДПІ М.ХАРКОВА ГУ ДФС У ХАРКІВСЬКІЙ ОБЛАСТІ",
               NAME_RAJ = "ДЗЕРЖИНСЬКИЙ Р-Н М.ХАРКІВ",
               T_STI = 6,
               Edrpou = "39859805",
               Address = "61166, М.ХАРКIВ, ПР-Т НАУКИ, 9"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 33,
               NAME_STI ="ЦЕНТРАЛЬНА ОДПІ М.ХАРКОВА ГУ ДФС (ЛЕНІНСЬКИЙ Р-Н)",
               NAME_RAJ = "ЛЕНІНСЬКИЙ Р-Н М.ХАРКІВ",
               T_STI = 6,
               Edrpou = "39859805",
               Address = "61166, М.ХАРКIВ, ПР-Т НАУКИ, 9"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 35,
               NAME_STI ="ЦЕНТРАЛЬНА ОДПІ М.ХАРКОВА ГУ ДФС (ЖОВТНЕВИЙ Р-Н)",
               NAME_RAJ = "ЖОВТНЕВИЙ Р-Н М.ХАРКІВ",
               T_STI = 6,
               Edrpou = "39859805",
               Address = "61166, М.ХАРКIВ, ПР-Т НАУКИ, 9"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 31,
               NAME_STI ="КИЇВСЬКА ОДПІ М.ХАРКОВА ГУ ДФС У ХАРКІВСЬКІЙ ОБЛАСТІ",
               NAME_RAJ = "КИЇВСЬКИЙ Р-Н М.ХАРКОВА",
               T_STI = 6,
               Edrpou = "39893720",
               Address = "61002, М.ХАРКIВ, ВУЛ. ЧЕРНИШЕВСЬКА, 41"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 34,
               NAME_STI ="КИЇВСЬКА ОДПІ М.ХАРКОВА ГУ ДФС (МОСКОВСЬКИЙ Р-Н)",
               NAME_RAJ = "МОСКОВСЬКИЙ Р-Н М.ХАРКІВ",
               T_STI = 6,
               Edrpou = "39893720",
               Address = "61002, М.ХАРКIВ, ВУЛ. ЧЕРНИШЕВСЬКА, 41"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 32,
               NAME_STI ="СХІДНА ОДПІ М.ХАРКОВА ГУ ДФС (КОМІНТЕРНІВСЬКИЙ Р-Н)",
               NAME_RAJ = "КОМІНТЕРНІВСЬКИЙ Р-Н М.ХАРКІВ",
               T_STI = 6,
               Edrpou = "39858581",
               Address = "61001, М.ХАРКIВ, ВУЛ. БОГДАНА ХМЕЛЬНИЦЬКОГО, 17"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 36,
               NAME_STI ="СХІДНА ОДПІ М.ХАРКОВА ГУ ДФС (ОРДЖОНІКІДЗЕВСЬКИЙ Р-Н)",
               NAME_RAJ = "ОРДЖОНІКІДЗЕВСЬКИЙ Р-Н М.ХАРКІВ",
               T_STI = 6,
               Edrpou = "39858581",
               Address = "61001, М.ХАРКIВ, ВУЛ. БОГДАНА ХМЕЛЬНИЦЬКОГО, 17"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 37,
               NAME_STI ="СХІДНА ОДПІ М.ХАРКОВА ГУ ДФС (ФРУНЗЕНСЬКИЙ Р-Н)",
               NAME_RAJ = "ФРУНЗЕНСЬКИЙ Р-Н М.ХАРКІВ",
               T_STI = 6,
               Edrpou = "39858581",
               Address = "61001, М.ХАРКIВ, ВУЛ. БОГДАНА ХМЕЛЬНИЦЬКОГО, 17"
            },
            new DpiDepartment
            {
               C_REG = 20,
               C_RAJ = 38,
               NAME_STI ="СХІДНА ОДПІ М.ХАРКОВА ГУ ДФС У ХАРКІВСЬКІЙ ОБЛАСТІ",
               NAME_RAJ = "ЧЕРВОНОЗАВОДСЬКИЙ Р-Н М.ХАРКІВ",
               T_STI = 6,
               Edrpou = "39858581",
               Address = "61001, М.ХАРКIВ, ВУЛ. БОГДАНА ХМЕЛЬНИЦЬКОГО, 17"
            },
            new DpiDepartment
            {
               C_REG = 23,
               C_RAJ = 4,
               NAME_STI ="СМІЛЯНСЬКА ОБ'ЄДНАНА ДПІ (М.СМІЛА)",
               NAME_RAJ = "М.СМІЛА",
               T_STI = 6,
               Edrpou = "39620821",
               Address = "20700, М.СМIЛА, ВУЛ. НЕЗАЛЕЖНОСТ?, 76"
            },
            new DpiDepartment
            {
               C_REG = 23,
               C_RAJ = 21,
               NAME_STI ="СМІЛЯНСЬКА ОБ'ЄДНАНА ДПІ (СМІЛЯНСЬКИЙ Р-Н)",
               NAME_RAJ = "СМІЛЯНСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39620821",
               Address = "20700, М.СМIЛА, ВУЛ. НЕЗАЛЕЖНОСТ?, 76"
            },
            new DpiDepartment
            {
               C_REG = 23,
               C_RAJ = 5,
               NAME_STI ="УМАНСЬКА ОДПІ (М.УМАНЬ)",
               NAME_RAJ = "М.УМАНЬ",
               T_STI = 6,
               Edrpou = "39625054",
               Address = "20300, М.УМАНЬ, ПЛ. СОБОРНОСТI, 1А"
            },
            new DpiDepartment
            {
               C_REG = 23,
               C_RAJ = 23,
               NAME_STI ="УМАНСЬКА ОДПІ (УМАНСЬКИЙ Р-Н)",
               NAME_RAJ = "УМАНСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39625054",
               Address = "20300, М.УМАНЬ, ПЛ. СОБОРНОСТI, 1А"
            },
            new DpiDepartment
            {
               C_REG = 23,
               C_RAJ = 12,
               NAME_STI ="ЗВЕНИГОРОДСЬКА ОДПІ (ЗВЕНИГОРОДСЬКИЙ Р-Н)",
               NAME_RAJ = "ЗВЕНИГОРОДСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39785739",
               Address = "20200, М.ЗВЕНИГОРОДКА, ВУЛ. МИХАЙЛА ГРУШЕВСЬКОГО, 142"
            },
            new DpiDepartment
            {
               C_REG = 23,
               C_RAJ = 8,
               NAME_STI ="ЗОЛОТОНІСЬКА ОБ'ЄДНАНА ДПІ (М.ЗОЛОТОНОША)",
               NAME_RAJ = "М.ЗОЛОТОНОША",
               T_STI = 6,
               Edrpou = "39494512",
               Address = "19700, М.ЗОЛОТОНОША, ВУЛ. ШЕВЧЕНКА, 153"
            },
            new DpiDepartment
            {
               C_REG = 23,
               C_RAJ = 13,
               NAME_STI ="ЗОЛОТОНІСЬКА ОБ'ЄДНАНА ДПІ (ЗОЛОТОНІСЬКИЙ Р-Н)",
               NAME_RAJ = "ЗОЛОТОНІСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39494512",
               Address = "19700, М.ЗОЛОТОНОША, ВУЛ. ШЕВЧЕНКА, 153"
            },
            new DpiDepartment
            {
               C_REG = 23,
               C_RAJ = 6,
               NAME_STI ="ЧЕРКАСЬКА ОДПІ (М.КАНІВ)",
               NAME_RAJ = "М.КАНІВ",
               T_STI = 6,
               Edrpou = "39494893",
               Address = "19000, М.КАНIВ, ВУЛ.206-ДИВIЗIЇ 10/А"
            },
            new DpiDepartment
            {
               C_REG = 23,
               C_RAJ = 15,
               NAME_STI ="ЧЕРКАСЬКА ОДПІ (КАНІВСЬКИЙ Р-Н)",
               NAME_RAJ = "КАНІВСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39494893",
               Address = "19000, М.КАНIВ, ВУЛ.206-ДИВIЗIЇ 10/А"
            },
            new DpiDepartment
            {
               C_REG = 23,
               C_RAJ = 25,
               NAME_STI ="ЧЕРКАСЬКА ОДПІ (ЧЕРКАСЬКИЙ Р-Н)",
               NAME_RAJ = "ЧЕРКАСЬКИЙ Р-Н",
               T_STI = 6,
               Edrpou = "39494893",
               Address = "18003, М.ЧЕРКАСИ, ВУЛ. В'ЯЧЕСЛАВА ЧОРНОВОЛА, 157"
            }
        };

        /// <summary>
        /// Runs the update and reports the outcome as a tuple. Item1 is 0 with a null Item2 on
        /// success, or -1 with the caught exception when UpdateData throws. Only exceptions that
        /// escape UpdateData reach this catch. Failures of single statements that UpdateData
        /// swallows still end in a 0 result.
        /// </summary>
        public Tuple<int, Exception> Execute(String userDbPath, String metaDbPath)
        {
            _userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");

            try
            {
                UpdateData();
            }
            catch (Exception exc)
            {
                // Reached when something escapes UpdateData, such as the connection failing to
                // open, a lookup failing, an ID that cannot be converted, or the commit failing.
                // The transaction was then disposed without a commit, which rolls back everything
                // this run wrote.
                return new Tuple<int, Exception>(-1, exc);
            }

            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Path of the user database, set by Execute and read by GetUserConnection. It stays null
        /// until Execute has run, so UpdateData must not be called on its own.
        /// </summary>
        private string _userDbPath;

        /// <summary>
        /// Opens the user database at the path Execute stored, using ConnectionHelper. UpdateData
        /// owns the returned connection and disposes it when its using block ends.
        /// </summary>
        private SQLiteConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }
        /// <summary>
        /// Prepares six parameterized commands on one connection, all enlisted in one transaction,
        /// then processes _remove before _renew. The SQL of each command is fixed once and only the
        /// parameter values change per item, so the same command objects serve every iteration.
        /// Exceptions from the individual update, insert, delete and organization statements are
        /// caught and ignored. Failures in the lookup, in reading its columns or in the commit
        /// leave the method, and nothing from the run is kept.
        /// </summary>
        private void UpdateData()
        {
            // The using blocks dispose in reverse order: the commands first, then the transaction,
            // which rolls back if Commit was never reached, and the connection last.
            using (var conn = GetUserConnection())
            using (var transaction = conn.BeginTransaction())
            using (var selectCommand = conn.CreateCommand())
            using (var deleteCommand = conn.CreateCommand())
            using (var clearOrganizationCommand1 = conn.CreateCommand())
            using (var clearOrganizationCommand2 = conn.CreateCommand())
            using (var insertCommand = conn.CreateCommand())
            using (var updateCommand = conn.CreateCommand())
            {
                // Each command is given the transaction explicitly. The lookup therefore sees rows
                // this same transaction has already inserted, updated or deleted earlier in the
                // run.
                selectCommand.Transaction = transaction;
                // Reads the stored department for one C_REG and C_RAJ pair. The loops use only the
                // first returned row, taking its Edrpou and, in the renew pass, its ID.
                selectCommand.CommandText =
@"SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";

                // Parameters are created once with their types. The loops look them up by name and
                // set only their Value before each execution.
                selectCommand.Parameters.AddRange(new SQLiteParameter[]
                {
                    new SQLiteParameter
                    {
                        ParameterName = @"@C_REG",
                        SourceColumn = @"C_REG",
                        DbType =System.Data.DbType.Int32
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@C_RAJ",
                        SourceColumn = @"C_RAJ",
                        DbType =System.Data.DbType.Int32
                    }
                });

                deleteCommand.Transaction = transaction;
                // Deletes every department row with the given pair. It is used only in the removal
                // pass, after the organizations tied to the row's Edrpou have been detached.
                deleteCommand.CommandText =
@"DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";

                deleteCommand.Parameters.AddRange(new SQLiteParameter[]
                {
                    new SQLiteParameter
                    {
                        ParameterName = @"@C_REG",
                        SourceColumn = @"C_REG",
                        DbType =System.Data.DbType.Int32
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@C_RAJ",
                        SourceColumn = @"C_RAJ",
                        DbType =System.Data.DbType.Int32
                    }
                });

                clearOrganizationCommand1.Transaction = transaction;
                // Detaches organizations by setting both InspectionId and GnauEdrpou to NULL. It
                // matches on GnauEdrpou alone, so organizations linked to any other department row
                // with the same Edrpou are detached too.
                clearOrganizationCommand1.CommandText =
@"UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [GnauEdrpou]=@GnauEdrpou;";

                clearOrganizationCommand1.Parameters.AddRange(new SQLiteParameter[]
                {
                    new SQLiteParameter
                    {
                        ParameterName = @"@GnauEdrpou",
                        SourceColumn = @"GnauEdrpou",
                        DbType =System.Data.DbType.String,
                        Size = 10
                    }
                });

                clearOrganizationCommand2.Transaction = transaction;
                // Sets GnauEdrpou to a department's new Edrpou on every organization whose
                // InspectionId equals that department row's ID. This keeps organizations in step
                // when a department's Edrpou changes. The match is by ID, so other departments
                // sharing the old Edrpou are not touched.
                clearOrganizationCommand2.CommandText =
@"UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";

                // InspectionId is bound as Int64 to match the ID value that the renew pass reads
                // with Convert.ToInt64.
                clearOrganizationCommand2.Parameters.AddRange(new SQLiteParameter[]
                {
                    new SQLiteParameter
                    {
                        ParameterName = @"@GnauEdrpou",
                        SourceColumn = @"GnauEdrpou",
                        DbType =System.Data.DbType.String,
                        Size = 10
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@InspectionId",
                        SourceColumn = @"InspectionId",
                        DbType = System.Data.DbType.Int64
                    }
                });

                insertCommand.Transaction = transaction;
                // Inserts a complete department row for a pair that the lookup did not find. The
                // ID column is not supplied in this statement.
                insertCommand.CommandText = @"INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";

                // Each of the eight inserted columns has a named parameter. The insert branch
                // assigns every one of them before calling ExecuteNonQuery.
                insertCommand.Parameters.AddRange(new SQLiteParameter[]
                {
                    new SQLiteParameter
                    {
                        ParameterName = @"@C_REG",
                        SourceColumn = @"C_REG",
                        DbType =System.Data.DbType.Int32
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@C_RAJ",
                        SourceColumn = @"C_RAJ",
                        DbType =System.Data.DbType.Int32
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@T_STI",
                        SourceColumn = @"T_STI",
                        DbType =System.Data.DbType.Int32
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@C_STI",
                        SourceColumn = @"C_STI",
                        DbType =System.Data.DbType.String,
                        Size = 10
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@NAME_STI",
                        SourceColumn = @"NAME_STI",
                        DbType =System.Data.DbType.String,
                        Size = 250
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@NAME_RAJ",
                        SourceColumn = @"NAME_RAJ",
                        DbType =System.Data.DbType.String,
                        Size = 250
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@Edrpou",
                        SourceColumn = @"Edrpou",
                        DbType =System.Data.DbType.String,
                        Size = 10
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@Address",
                        SourceColumn = @"Address",
                        DbType =System.Data.DbType.String,
                        Size = 250
                    }
                });

                updateCommand.Transaction = transaction;
                // Overwrites every non-key column of the stored department, including Edrpou.
                // C_REG and C_RAJ act only as the WHERE key, so every row with that pair changes,
                // not just the first one the lookup read.
                updateCommand.CommandText =
@"UPDATE [GNAUDepartments] SET [T_STI]=@T_STI, [C_STI]=@C_STI, [NAME_STI]=@NAME_STI, [NAME_RAJ]=@NAME_RAJ, [Edrpou]=@Edrpou, [Address]=@Address WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";

                // The key parameters are added last, but values are assigned and bound by
                // parameter name. Their order here does not have to follow the order in the SQL.
                updateCommand.Parameters.AddRange(new SQLiteParameter[]
                {
                    new SQLiteParameter
                    {
                        ParameterName = @"@T_STI",
                        SourceColumn = @"T_STI",
                        DbType =System.Data.DbType.Int32
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@C_STI",
                        SourceColumn = @"C_STI",
                        DbType =System.Data.DbType.String,
                        Size = 10
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@NAME_STI",
                        SourceColumn = @"NAME_STI",
                        DbType =System.Data.DbType.String,
                        Size = 250
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@NAME_RAJ",
                        SourceColumn = @"NAME_RAJ",
                        DbType =System.Data.DbType.String,
                        Size = 250
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@Edrpou",
                        SourceColumn = @"Edrpou",
                        DbType =System.Data.DbType.String,
                        Size = 10
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@Address",
                        SourceColumn = @"Address",
                        DbType =System.Data.DbType.String,
                        Size = 250
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@C_REG",
                        SourceColumn = @"C_REG",
                        DbType =System.Data.DbType.Int32
                    },
                    new SQLiteParameter
                    {
                        ParameterName = @"@C_RAJ",
                        SourceColumn = @"C_RAJ",
                        DbType =System.Data.DbType.Int32
                    }
                });

                // Removal pass. It runs before the renew pass, so a pair listed in both would
                // first be deleted and then inserted again as a new row.
                foreach (var item in _remove)
                {
                    if (item != null)
                    {
                        // The lookup command is shared by both loops, so its two key values are
                        // reassigned for every item.
                        selectCommand.Parameters[@"@C_REG"].Value = item.C_REG;
                        selectCommand.Parameters[@"@C_RAJ"].Value = item.C_RAJ;

                        String oldEdrpou = null;

                        // The reader is disposed before any other command on this connection runs,
                        // which frees the connection for the update and delete that follow.
                        using (var reader = selectCommand.ExecuteReader())
                        {
                            // A null reader skips the rest of this item, so nothing is detached or
                            // deleted for it.
                            if (reader == null)
                                continue;

                            // Only the first matching row is read. With no match, oldEdrpou stays
                            // null and the item changes nothing.
                            if (reader.Read())
                            {
                                // Convert.ToString turns a database NULL into an empty string, not
                                // into null.
                                oldEdrpou = Convert.ToString(reader[@"Edrpou"]);
                            }
                        }

                        // A missing row (null) and a stored NULL or empty Edrpou (empty string)
                        // both skip the item. A department row with no Edrpou is therefore left in
                        // place rather than deleted.
                        if (!String.IsNullOrEmpty(oldEdrpou))
                        {
                            // Organizations are detached before the department row is deleted. If
                            // this statement throws, the exception is ignored and the delete below
                            // still runs.
                            try
                            {
                                clearOrganizationCommand1.Parameters[@"@GnauEdrpou"].Value = oldEdrpou;

                                clearOrganizationCommand1.ExecuteNonQuery();
                            }
                            catch (Exception) { }

                            try
                            {
                                // The delete reuses the same key values as the lookup. If it
                                // fails, the error is ignored, so the row stays while its
                                // organizations remain detached.
                                deleteCommand.Parameters[@"@C_REG"].Value = item.C_REG;
                                deleteCommand.Parameters[@"@C_RAJ"].Value = item.C_RAJ;

                                deleteCommand.ExecuteNonQuery();
                            }
                            catch (Exception) { }
                        }
                    }
                }

                // Renew pass. For each entry it relinks organizations when the Edrpou differs from
                // the stored one, then updates the stored row with the same C_REG and C_RAJ, or
                // inserts a row when none exists.
                foreach (var item in _renew)
                {
                    if (item != null)
                    {
                        // The shared lookup command gets this entry's key values, replacing
                        // whatever the removal pass or the previous entry left in it.
                        selectCommand.Parameters[@"@C_REG"].Value = item.C_REG;
                        selectCommand.Parameters[@"@C_RAJ"].Value = item.C_RAJ;

                        // oldEdrpou stays null only when no row matches, and that null is what
                        // sends the entry to the insert branch instead of the update branch.
                        String oldEdrpou = null;
                        // ID of the matched row, used to find the organizations linked to it. It
                        // keeps its 0 start value when no row matches, but the insert branch never
                        // reads it.
                        Int64 oldId = 0L;

                        // The reader is closed before the relink, update or insert runs on the
                        // same connection.
                        using (var reader = selectCommand.ExecuteReader())
                        {
                            // A null reader skips the entry entirely, so it is neither updated nor
                            // inserted.
                            if (reader == null)
                                continue;

                            // Only the first matching row supplies oldEdrpou and oldId. The update
                            // below still changes every row with the pair.
                            if (reader.Read())
                            {
                                // A stored NULL Edrpou reads as an empty string. The row then
                                // still counts as found and is updated, not duplicated by an
                                // insert.
                                oldEdrpou = Convert.ToString(reader[@"Edrpou"]);
                                // Convert.ToInt64 throws on a NULL ID. That exception is outside
                                // the statement-level try blocks, so it ends the whole run and
                                // Execute returns -1.
                                oldId = Convert.ToInt64(reader[@"ID"]);
                            }
                        }

                        // A found row takes the update branch and a missing one the insert branch.
                        // Relinking of organizations happens only on the update side.
                        if (oldEdrpou != null)
                        {
                            // The comparison is ordinal, so any difference counts as a change,
                            // including an empty stored value. For example, if the stored row for
                            // C_REG=10 and C_RAJ=7 holds an Edrpou other than the entry's,
                            // organizations whose InspectionId equals that row's ID receive the
                            // entry's Edrpou. Equal values skip this step.
                            if (String.CompareOrdinal(item.Edrpou, oldEdrpou) != 0)
                            {
                                // Relinking runs before the department row is rewritten. A failure
                                // here is ignored and the department update still runs, so the
                                // department can end up with the new Edrpou while its
                                // organizations keep the old one.
                                try
                                {
                                    // The new Edrpou comes from the entry and the row ID from the
                                    // lookup, so only organizations attached to this exact
                                    // department row are changed.
                                    clearOrganizationCommand2.Parameters[@"@GnauEdrpou"].Value = item.Edrpou;
                                    clearOrganizationCommand2.Parameters[@"@InspectionId"].Value = oldId;

                                    clearOrganizationCommand2.ExecuteNonQuery();
                                }
                                catch (Exception) { }
                            }

                            try
                            {
                                // All eight parameters are reassigned for every entry. The command
                                // object is shared, so any parameter left unset would carry the
                                // previous entry's value into this row.
                                updateCommand.Parameters[@"@C_STI"].Value = item.C_STI;
                                updateCommand.Parameters[@"@NAME_STI"].Value = item.NAME_STI;
                                updateCommand.Parameters[@"@C_REG"].Value = item.C_REG;
                                updateCommand.Parameters[@"@C_RAJ"].Value = item.C_RAJ;
                                updateCommand.Parameters[@"@NAME_RAJ"].Value = item.NAME_RAJ;
                                updateCommand.Parameters[@"@T_STI"].Value = item.T_STI;
                                updateCommand.Parameters[@"@Edrpou"].Value = item.Edrpou;
                                updateCommand.Parameters[@"@Address"].Value = item.Address;

                                // An error from the update is swallowed. The stored row then keeps
                                // its old values and the loop goes on with the next entry.
                                updateCommand.ExecuteNonQuery();
                            }
                            catch (Exception) { }
                        }
                        else
                        {
                            // Insert branch for a pair with no stored row. No organizations are
                            // relinked here, because there was no existing ID for them to point
                            // at.
                            try
                            {
                                // Mirrors the update branch and sets all eight parameters, because
                                // the insert command is also reused across entries.
                                insertCommand.Parameters[@"@C_STI"].Value = item.C_STI;
                                insertCommand.Parameters[@"@NAME_STI"].Value = item.NAME_STI;
                                insertCommand.Parameters[@"@C_REG"].Value = item.C_REG;
                                insertCommand.Parameters[@"@C_RAJ"].Value = item.C_RAJ;
                                insertCommand.Parameters[@"@NAME_RAJ"].Value = item.NAME_RAJ;
                                insertCommand.Parameters[@"@T_STI"].Value = item.T_STI;
                                insertCommand.Parameters[@"@Edrpou"].Value = item.Edrpou;
                                insertCommand.Parameters[@"@Address"].Value = item.Address;

                                // A failed insert is ignored, so the entry is simply missing from
                                // the table while the remaining entries are still processed.
                                insertCommand.ExecuteNonQuery();
                            }
                            catch (Exception) { }
                        }
                    }
                }

                // Committing makes all removals, updates, inserts and organization changes visible
                // at once. Anything that escaped before this point leaves the database as it was
                // before the run.
                transaction.Commit();
            }
        }
    }
}
