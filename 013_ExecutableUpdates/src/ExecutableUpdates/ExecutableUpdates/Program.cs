/*
 * Applies a fixed set of agreement values to rows of the GNAUDepartments table in a SQLite
 * database that sits beside the path the caller passes in. Execute works out the database path and
 * stores it in a field. UpdateData then opens a connection through GetUserConnection and runs one
 * parameterised UPDATE per entry of the built-in _renew table, all inside a single transaction,
 * and then commits. Rows are matched on the (C_REG, C_RAJ) pair and are changed only where their
 * AutoUpdate column is true; no rows are inserted. The outcome goes back as a code and exception
 * pair rather than being thrown, except for failures while the path is being worked out.
 */
using System;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates
{
    /// <summary>
    /// The only public entry point is Execute. The other members are private and rely on Execute
    /// having set _userDbPath first. Each instance holds its own _renew array, because that is an
    /// instance field with an initialiser. Creating a Program therefore allocates every entry
    /// before any database work starts.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Built-in list of update entries, one per (C_REG, C_RAJ) pair, each with the five
        /// agreement strings that UpdateData writes to the matching row. Entries whose agreement
        /// fields are null pass null for every agreement column of their row, while filled entries
        /// pass their own strings. The array is not sorted, and its order is the order the updates
        /// run in. A C_RAJ of 0 is matched like any other number; the code gives it no special
        /// meaning. readonly only stops the field from being reassigned; the entries themselves can
        /// still be changed.
        /// </summary>
        readonly DpiDepartment[] _renew = new[] {
                                                    new DpiDepartment{C_REG = 2, C_RAJ = 4, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 2, C_RAJ = 5, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 2, C_RAJ = 8, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 2, C_RAJ = 12, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 2, C_RAJ = 14, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 2, C_RAJ = 28, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 2, C_RAJ = 32, AgreementDate = "09092019",AgreementNumber = "232001", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ВІННИЦЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39402165"},
                                                    new DpiDepartment{C_REG = 3, C_RAJ = 6, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 3, C_RAJ = 16, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 3, C_RAJ = 18, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 3, C_RAJ = 20, AgreementDate = "09092019",AgreementNumber = "320001", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ВОЛИНСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39400859"},
                                                    new DpiDepartment{C_REG = 4, C_RAJ = 7, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                     new DpiDepartment{C_REG = 4, C_RAJ = 8, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 4, C_RAJ = 10, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 4, C_RAJ = 17, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 4, C_RAJ = 36, AgreementDate = "10092019",AgreementNumber = "436001", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39394856"},
                                                    new DpiDepartment{C_REG = 4, C_RAJ = 61, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 4, C_RAJ = 62, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 4, C_RAJ = 63, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 4, C_RAJ = 65, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 4, C_RAJ = 66, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 4, C_RAJ = 67, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 4, C_RAJ = 82, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 4, C_RAJ = 83, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 4, C_RAJ = 3, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 4, C_RAJ = 64, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 5, C_RAJ = 2, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 5, C_RAJ = 7, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 5, C_RAJ = 10, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 5, C_RAJ = 33, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 5, C_RAJ = 38, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 5, C_RAJ = 40, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 5, C_RAJ = 14, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 5, C_RAJ = 15, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 5, C_RAJ = 16, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 5, C_RAJ = 19, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 5, C_RAJ = 22, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 5, C_RAJ = 99, AgreementDate = "09092019",AgreementNumber = "599001", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДОНЕЦЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = ""},
                                                    new DpiDepartment{C_REG = 6, C_RAJ = 3, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 6, C_RAJ = 9, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 6, C_RAJ = 13, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 6, C_RAJ = 15, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 6, C_RAJ = 16, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 6, C_RAJ = 25, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 6, C_RAJ = 30, AgreementDate = "09092019",AgreementNumber = "630001", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЖИТОМИРСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39459195"},
                                                    new DpiDepartment{C_REG = 7, C_RAJ = 5, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 7, C_RAJ = 9, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 7, C_RAJ = 11, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 7, C_RAJ = 13, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 7, C_RAJ = 14, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 7, C_RAJ = 15, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 7, C_RAJ = 16, AgreementDate = "09092019",AgreementNumber = "716001", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЗАКАРПАТСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39393632"},
                                                    new DpiDepartment{C_REG = 8, C_RAJ = 1, AgreementDate = "09092019",AgreementNumber = "801002", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЗАПОРІЗЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39396146"},
                                                    new DpiDepartment{C_REG = 8, C_RAJ = 15, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 8, C_RAJ = 22, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 8, C_RAJ = 23, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 8, C_RAJ = 8, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 8, C_RAJ = 29, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 8, C_RAJ = 32, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 8, C_RAJ = 33, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 9, C_RAJ = 5, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 9, C_RAJ = 6, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 9, C_RAJ = 7, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 9, C_RAJ = 9, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 9, C_RAJ = 13, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 9, C_RAJ = 15, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 9, C_RAJ = 19, AgreementDate = "09092019",AgreementNumber = "919002", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС В ІВАНО-ФРАНКІВСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = ""},
                                                    new DpiDepartment{C_REG = 10, C_RAJ = 2, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 10, C_RAJ = 13, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 10, C_RAJ = 36, AgreementDate = "10092019", AgreementNumber="1036001", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС У КИЇВСЬКІЙ ОБЛАСТІ  (КИЇВСЬКА ОБЛАСТЬ)", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39393260"},
                                                    new DpiDepartment{C_REG = 10, C_RAJ = 6, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 10, C_RAJ = 8, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 11, C_RAJ = 4, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 11, C_RAJ = 14, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 11, C_RAJ = 23, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 11, C_RAJ = 26, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 11, C_RAJ = 28, AgreementDate = "09092019", AgreementNumber = "1128001", AgreementName = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39393501"},
                                                    new DpiDepartment{C_REG = 12, C_RAJ = 9, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 12, C_RAJ = 10, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 12, C_RAJ = 12, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 12, C_RAJ = 14, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 12, C_RAJ = 27, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 12, C_RAJ = 28, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 12, C_RAJ = 29, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 12, C_RAJ = 30, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 12, C_RAJ = 32, AgreementDate = "09092019",AgreementNumber = "1232001", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛУГАНСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = ""},
                                                    new DpiDepartment{C_REG = 12, C_RAJ = 36, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 13, C_RAJ = 1, AgreementDate = "09092019",AgreementNumber = "1301001", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39462700"},
                                                    new DpiDepartment{C_REG = 13, C_RAJ = 3, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 13, C_RAJ = 4, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 13, C_RAJ = 6, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 13, C_RAJ = 9, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 13, C_RAJ = 10, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 13, C_RAJ = 11, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 13, C_RAJ = 13, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 13, C_RAJ = 15, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 13, C_RAJ = 16, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 14, C_RAJ = 2, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 14, C_RAJ = 3, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 14, C_RAJ = 7, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 14, C_RAJ = 9, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 14, C_RAJ = 11, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 14, C_RAJ = 29, AgreementDate = "09092019", AgreementNumber = "1429001", AgreementName = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У МИКОЛАЇВСЬКІЙ ОБЛАСТІ (МИКОЛАЇВСЬКА ОБЛАСТЬ)", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39394277"},
                                                    new DpiDepartment{C_REG = 15, C_RAJ = 24, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 15, C_RAJ = 32, AgreementDate = "10092019", AgreementNumber = "1532001", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС В ОДЕСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39398646"},
                                                    new DpiDepartment{C_REG = 15, C_RAJ = 51, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 15, C_RAJ = 52, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 15, C_RAJ = 53, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 15, C_RAJ = 54, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 15, C_RAJ = 2, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 15, C_RAJ = 3, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 15, C_RAJ = 4, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 15, C_RAJ = 7, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 15, C_RAJ = 17, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 16, C_RAJ = 31, AgreementDate = "09092019", AgreementNumber = "1631001", AgreementName = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ПОЛТАВСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39461639"},
                                                    new DpiDepartment{C_REG = 16, C_RAJ = 1, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 16, C_RAJ = 3, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 16, C_RAJ = 7, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 16, C_RAJ = 18, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 16, C_RAJ = 12, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 16, C_RAJ = 20, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 16, C_RAJ = 24, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 17, C_RAJ = 0, AgreementDate = "10092019", AgreementNumber = "1700001", AgreementName = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39394217"},
                                                    new DpiDepartment{C_REG = 17, C_RAJ = 12, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 17, C_RAJ = 14, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 17, C_RAJ = 16, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 17, C_RAJ = 17, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 18, C_RAJ = 28, AgreementDate = "09092019", AgreementNumber = "1828001", AgreementName = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У СУМСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39456414"},
                                                    new DpiDepartment{C_REG = 18, C_RAJ = 5, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 18, C_RAJ = 11, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 18, C_RAJ = 13, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 18, C_RAJ = 17, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 18, C_RAJ = 19, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 19, C_RAJ = 0, AgreementDate = "09092019",AgreementNumber = "1900001", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ТЕРНОПІЛЬСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = ""},
                                                    new DpiDepartment{C_REG = 19, C_RAJ = 3, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 19, C_RAJ = 9, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 19, C_RAJ = 16, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 19, C_RAJ = 18, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 20, C_RAJ = 23, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 20, C_RAJ = 11, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 20, C_RAJ = 14, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 20, C_RAJ = 16, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 20, C_RAJ = 26, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 20, C_RAJ = 27, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 20, C_RAJ = 30, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 20, C_RAJ = 31, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 20, C_RAJ = 38, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 20, C_RAJ = 40, AgreementDate = "09092019", AgreementNumber = "2040001", AgreementName = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39599198"},
                                                    new DpiDepartment{C_REG = 21, C_RAJ = 2, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 21, C_RAJ = 3, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 21, C_RAJ = 10, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 21, C_RAJ = 22, AgreementDate = "10092019",AgreementNumber = "2122001", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХЕРСОНСЬКІЙ ОБЛАСТІ, АВТОНОМНІЙ РЕСПУБЛІЦІ КРИМ ТА М.СЕВАСТОПОЛІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39394259"},
                                                    new DpiDepartment{C_REG = 22, C_RAJ = 14, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                   new DpiDepartment{C_REG = 22, C_RAJ = 1, AgreementDate = "09092019", AgreementNumber = "2201001", AgreementName = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХМЕЛЬНИЦЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39492190"},
                                                    new DpiDepartment{C_REG = 22, C_RAJ = 9, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 22, C_RAJ = 10, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 22, C_RAJ = 25, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 23, C_RAJ = 12, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                   new DpiDepartment{C_REG = 23, C_RAJ = 0, AgreementDate = "09092019",AgreementNumber = "2300001", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = ""},
                                                    new DpiDepartment{C_REG = 23, C_RAJ = 1, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 23, C_RAJ = 4, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 23, C_RAJ = 5, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 23, C_RAJ = 13, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 23, C_RAJ = 25, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 24, C_RAJ = 1, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 24, C_RAJ = 6, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 24, C_RAJ = 7, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 24, C_RAJ = 9, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 24, C_RAJ = 12, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 24, C_RAJ = 13, AgreementDate = "09092019", AgreementNumber = "2413001", AgreementName = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРНІВЕЦЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39392513"},
                                                    new DpiDepartment{C_REG = 25, C_RAJ = 1, AgreementDate = "09092019",AgreementNumber = "2501001", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ  ДПС У ЧЕРНІГІВСЬКІЙ ОБЛАСТІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39392183"},
                                                    new DpiDepartment{C_REG = 25, C_RAJ = 12, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 25, C_RAJ = 13, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 25, C_RAJ = 16, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 25, C_RAJ = 22, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                   new DpiDepartment{C_REG = 26, C_RAJ = 15, AgreementDate = "10092019", AgreementNumber="2615001", AgreementName="ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39439980"},
                                                    new DpiDepartment{C_REG = 26, C_RAJ = 50, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 26, C_RAJ = 51, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 26, C_RAJ = 52, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 26, C_RAJ = 53, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 26, C_RAJ = 54, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 26, C_RAJ = 55, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 26, C_RAJ = 56, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 26, C_RAJ = 57, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 26, C_RAJ = 58, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 26, C_RAJ = 59, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 28, C_RAJ = 0, AgreementDate = null, AgreementNumber = null, AgreementName = null, AgreementUrl = null, AgreementEdrpou = null},
                                                    new DpiDepartment{C_REG = 28, C_RAJ = 10, AgreementDate = "09092019",AgreementNumber = "2810001", AgreementName="ОФІС ВЕЛИКИХ ПЛАТНИКІВ ПОДАТКІВ ДЕРЖАВНОЇ ПОДАТКОВОЇ СЛУЖБИ", AgreementUrl = "https://cabinet.tax.gov.ua/contract", AgreementEdrpou = "39440996"}
                                                };

        /// <summary>
        /// Full path of the database the updates go to. Execute sets it and GetUserConnection reads
        /// it. It stays null until Execute runs, so UpdateData must not be reached any other way.
        /// Execute overwrites it on every call, so calling Execute again with another path points
        /// the same instance at a different file.
        /// </summary>
        private string _userDbPath;

        /// <summary>
        /// Runs the whole update and reports the result as a pair. Item1 is 0 with a null Item2
        /// when UpdateData returns normally, or -1 with the caught exception when something inside
        /// it throws. Failures of single row updates are caught inside UpdateData's loop and never
        /// reach this method, so the result can be 0 even when some rows were not written.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");
            // The try covers opening the connection, starting the transaction, preparing the
            // command and committing. A failure at any of those steps becomes the -1 result
            // instead of propagating.
            try
            {
                // If this returns without throwing, the transaction has been committed. If it
                // throws before Commit, the uncommitted transaction is disposed inside UpdateData,
                // which rolls back every update run so far and leaves the file's rows as they
                // were.
                UpdateData();
            }
            catch (Exception ex)
            {
                // The exception is handed back unchanged with code -1. Nothing is logged or
                // rethrown here, so the caller must read Item2 to learn the cause.
                return new Tuple<int, Exception>(-1, ex);
            }
            // Success code 0 with no exception. It only means the transaction committed; it says
            // nothing about how many rows matched, because UpdateData discards the affected-row
            // counts.
            return new Tuple<int, Exception>(0, null);
        }
        
        /// <summary>
        /// Opens the target database by passing the stored path to ConnectionHelper.Open.
        /// UpdateData calls BeginTransaction on the result straight away, so the connection must
        /// already be open when it comes back. The caller owns it and disposes it through its using
        /// block.
        /// </summary>
        private SQLiteConnection GetUserConnection()
        {
            // _userDbPath must have been set by Execute before this runs; while the field is still
            // null, null is what gets passed on.
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// Writes every non-null entry of _renew to GNAUDepartments within one transaction. A
        /// single command with seven named parameters is prepared once; each loop pass only rebinds
        /// the values and executes it again, so every row uses the same SQL text. An entry with no
        /// matching row, or whose row has AutoUpdate false, changes nothing and raises no error.
        /// Any exception outside the per-entry try, such as from opening, BeginTransaction or
        /// Commit, leaves this method and becomes Execute's -1 result.
        /// </summary>
        private void UpdateData()
        {
            // The nested using blocks dispose in reverse order: command first, then transaction,
            // then connection. An uncommitted transaction is therefore ended while its connection
            // is still open. An exception from opening the connection or from BeginTransaction
            // leaves the method at once, before any update runs.
            using (var connection = GetUserConnection())
                using (var transaction = connection.BeginTransaction())
                {
                    // The command comes from the same connection as the transaction and is
                    // disposed at the end of its block, after the loop and before Commit. It only
                    // needs to live while the statements execute.
                    using (var command = connection.CreateCommand())
                    {
                        // Ties the command to the transaction, so every statement it runs belongs
                        // to that transaction and becomes permanent only when Commit is called
                        // below.
                        command.Transaction = transaction;
                        // One UPDATE sets all five agreement columns from the entry. A null field
                        // is written into its column rather than leaving the old value in place.
                        // The WHERE clause needs both codes to match, and the bare [AutoUpdate]
                        // term follows SQLite truth rules: the row is updated only when that
                        // column holds a non-zero numeric value, while 0 or NULL leaves the row
                        // alone. The square brackets only quote the column name. A pair with no
                        // row in the table is not inserted.
                        command.CommandText = "update GNAUDepartments set AgreementDate=@AgreementDate,AgreementName=@AgreementName,AgreementNumber=@AgreementNumber,AgreementUrl=@AgreementUrl,AgreementEdrpou=@AgreementEdrpou where C_REG=@C_REG and C_RAJ=@C_RAJ AND [AutoUpdate]";

                        // Parameters are added once and kept in local variables, so the loop can
                        // set their values without looking them up by name. Each name must match
                        // its placeholder in the command text exactly, or the placeholder will not
                        // be bound. The agreement fields, the date included, are bound as text and
                        // stored as given, with no parsing or format check.
                        var cAgreementDateParameter = command.Parameters.Add("@AgreementDate", System.Data.DbType.String);
                        var cAgreementNameParameter = command.Parameters.Add("@AgreementName", System.Data.DbType.String);
                        var cAgreementNumberParameter = command.Parameters.Add("@AgreementNumber", System.Data.DbType.String);
                        // Edrpou is added before Url here, while the SET list names Url before
                        // Edrpou. Binding is by name, so the order of these Add calls does not
                        // need to follow the column order in the SQL.
                        var cAgreementEdrpouParameter = command.Parameters.Add("@AgreementEdrpou", System.Data.DbType.String);
                        var cAgreementUrlParameter = command.Parameters.Add("@AgreementUrl", System.Data.DbType.String);
                        // The two key parameters are typed Int32 for the integer codes in the
                        // entries. They are compared by equality in the WHERE clause, so any
                        // value, 0 included, selects only rows holding exactly that code.
                        var cRegParameter = command.Parameters.Add("@C_REG", System.Data.DbType.Int32);
                        var cRajParameter = command.Parameters.Add("@C_RAJ", System.Data.DbType.Int32);
                        // Entries run in array order. Each pass changes only rows that share the
                        // entry's pair, so if two entries had the same pair, the later entry's
                        // values would be the ones committed.
                        foreach (var renew in _renew)
                        {
                            // A null slot in the array is skipped instead of being dereferenced,
                            // so it neither throws nor issues an update.
                            if (renew == null)
                                continue;

                            // This try is narrower than the one in Execute. An exception while
                            // binding or executing one entry is caught and discarded, the loop
                            // goes on to the next entry, and the transaction is still committed
                            // with every other update. The failed row keeps its previous values,
                            // and nothing about the failure reaches Execute's result.
                            try
                            {
                                // Every parameter is assigned on each pass, nulls included, so no
                                // value from the previous entry carries over to the next row.
                                // Removing one of these assignments would silently reuse the
                                // previous entry's value for that column.
                                cRegParameter.Value = renew.C_REG;
                                // The pair identifies the row; neither code alone is enough,
                                // because many entries share a C_REG. For example, C_REG 2 appears
                                // with C_RAJ 4, 5, 8, 12, 14, 28 and 32, and each of those is a
                                // separate update.
                                cRajParameter.Value = renew.C_RAJ;
                                // The agreement strings are bound exactly as they appear in the
                                // entry. A null is passed on as the parameter value as it is, not
                                // turned into an empty string first.
                                cAgreementDateParameter.Value = renew.AgreementDate;
                                cAgreementNameParameter.Value = renew.AgreementName;
                                cAgreementNumberParameter.Value = renew.AgreementNumber;
                                cAgreementUrlParameter.Value = renew.AgreementUrl;
                                cAgreementEdrpouParameter.Value = renew.AgreementEdrpou;
                                // Runs the UPDATE with the values just bound. For the entry C_REG
                                // 3, C_RAJ 20 it targets the row with those two codes and sets the
                                // five columns to that entry's strings, provided AutoUpdate is
                                // non-zero. For C_REG 3, C_RAJ 6 the same statement sets all five
                                // to null. The returned count of affected rows is ignored, so zero
                                // matches and one or more are treated alike.
                                command.ExecuteNonQuery();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    // Reached once the loop ends, which happens even when some entries failed,
                    // because their exceptions were swallowed. All updates that succeeded become
                    // durable together at this point. If Commit itself throws, the exception
                    // leaves UpdateData, the using blocks dispose the transaction and the
                    // connection, and Execute returns -1.
                    transaction.Commit();
                }
        }
    }
}
