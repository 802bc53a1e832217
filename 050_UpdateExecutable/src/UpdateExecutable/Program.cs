/*
 * Execute stores the user database path and runs FillReportIdentity, turning any exception into
 * the result pair. FillReportIdentity opens that database through ConnectionHelper and drops an
 * index on the Persons table. The remaining members assemble regular-expression strings for
 * parsing report and ticket file names. These strings are built from enum names, an optional
 * bracketed number and a named extension group.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using ExecutableUpdates.Common;
using System.Diagnostics;

namespace ExecutableUpdates
{
    public class Program
    {
        public enum FunctionalType
        {
            F0, F1, F2, R0, R2, P0, P1, P2, D0, D2, K0, K1, K2, D3
        }

        /// <summary>
        /// Both lists are merged in GetAllFileExtensionsParseString, so an extension added to
        /// either one is accepted by every template.
        /// </summary>
        static readonly IEnumerable<string> s_reportFileExt = new[] { "XML" };
        static readonly IEnumerable<string> s_ticketFileExt = new[] { "KVT", "RPL", "ZIP" };


        /// <summary>
        /// GetUserConnection reads this, so Execute must set it first.
        /// </summary>
        private string _userDbPath;

        /// <summary>
        /// Returns (0, null) on success or (-1, exception) when FillReportIdentity throws.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = userDbPath;
            try
            {
                FillReportIdentity();
            }
            catch (Exception e)
            {
                return new Tuple<int, Exception>(-1, e);
            }
            return new Tuple<int, Exception>(0, null);
        }

        OleDbConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        protected string GetEnumParseString<TEnum>()
            where TEnum : struct, IConvertible
        {
            return GetEnumParseString<TEnum>(typeof(TEnum).Name);
        }

        /// <summary>
        /// The struct, IConvertible constraint does not guarantee an enum, hence the runtime check;
        /// for FunctionalType this yields "(?&lt;FunctionalType&gt;F0|F1|...|D3)".
        /// </summary>
        protected string GetEnumParseString<TEnum>(string groupName)
            where TEnum : struct, IConvertible
        {
            Type t = typeof(TEnum);
            if (!t.IsEnum)
            {
                throw new ArgumentException("E must be enum");
            }

            string names = String.Join("|", Enum.GetNames(t));
            return String.Format("(?<{0}>{1})", groupName, names);
        }

        private string GetFunctionalTypeParseString()
        {
            return GetEnumParseString<FunctionalType>();
        }

        private string[] GetTemplates()
        {
            string[] result = new string[2];

            // Compared with result[1], this template has a two-digit region, a seven-digit
            // Version, a PeriodType digit, any two-digit Month and a trailing OriginalCode.
            // CodeOrg accepts ten digits or one of two ten-character forms made of letters and six
            // digits.
            result[0] = 
                 @"^(?<CodeState>\d{2})(?<CodeRegion>\d{2})(?<CodeOrg>\d{10}|([0]{2}[АБВГДЕЄЖЗИІКЛМНОПРСТУФХЦЧШЩЮЯ]{2}[0-9]{6})|([Б]{1}[К]{1}[АБВГДЕЄЖЗИІКЛМНОПРСТУФХЦЧШЩЮЯ]{2}[0-9]{6}))(?<CodeTemplate>\w\d{5})(?<VersionTemplate>\d{2})(?<Status>\d{1})" +
                "(?<NumCorectDoc>\\d{2})(?<Version>\\d{7})(?<PeriodType>\\d{1})(?<Month>\\d{2})(?<Year>\\d{4})(?<OriginalCode>\\d{4})" +
                    GetTicketsNumerationsParseString() + GetAllFileExtensionsParseString();

            result[1] = 
                @"^(?<CodeState>\d{2})(?<CodeRegion>\d{3})(?<CodeOrg>\d{10}|([0]{2}[АБВГДЕЄЖЗИІКЛМНОПРСТУФХЦЧШЩЮЯ]{2}[0-9]{6})|([Б]{1}[К]{1}[АБВГДЕЄЖЗИІКЛМНОПРСТУФХЦЧШЩЮЯ]{2}[0-9]{6}))(?<CodeTemplate>\w\d{5})(?<VersionTemplate>\d{2})(?<Status>\d{1})(?<NumCorectDoc>\d{2})(?<Version>\d{5})(?<Month>0[1-9]|1[0-2])(?<Year>\d{4})" +
                    GetTicketsNumerationsParseString() + GetAllFileExtensionsParseString();

            return result;
        }

        private string GetFinTemplate()
        {
            // Names start with "@" and a functional type; Month, Day and Number are digits or
            // capital Latin letters, not decimal values.
            return
                    "^@" + GetFunctionalTypeParseString() +
                    "(?<CodeState>\\d{2})(?<FinCode>\\d{6})(?<CodeOrg>\\d{8})(?<Month>[0-9A-Z])(?<Day>[0-9A-Z])(?<Number>[0-9A-Z]{3})" 
                    + GetTicketsNumerationsParseString() + GetAllFileExtensionsParseString();
        }

        protected string GetTicketsNumerationsParseString()
        {
            // Matches an optional copy number before the extension, such as " (2)" or "(12)"; it
            // has no group name.
            return string.Format(@"(\s?\(\d+\))?");
        }

        protected string GetAllFileExtensionsParseString()
        {
            // With the current lists this gives "\.(?<FileType>XML|KVT|RPL|ZIP)$", anchoring the
            // match at the end of the name.
            return string.Format("\\.(?<FileType>{0})$", string.Join("|", s_reportFileExt.Concat(s_ticketFileExt).Distinct().ToArray()));
        }

        void FillReportIdentity()
        {
            Debug.WriteLine("FillReportIdentity Start " + DateTime.Now);

            // Open sits outside the try, so a missing file or eight failed attempts reach Execute
            // and give -1. Only errors from the DROP INDEX statement are swallowed, for example
            // when the index no longer exists.
            using (var connection = GetUserConnection())
                try
                {
                    using (var command = new OleDbCommand())
                    {
                        command.Connection = connection;

                        command.CommandText = "DROP INDEX [IX_OrganizationRole] ON [Persons];";
                        command.ExecuteNonQuery();
                    }
                }
                catch { }
        }
    }
}
