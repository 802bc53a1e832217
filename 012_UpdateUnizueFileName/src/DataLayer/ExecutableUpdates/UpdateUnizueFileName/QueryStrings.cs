/*
 * Holds the SQL text for the SQLite, SQL Server and PostgreSQL versions of the same three steps:
 * select duplicated rows, rename one row by Id, and add uniqueness on FileNameWithoutExt and
 * PeriodYear. Each select returns Id, FileNameWithoutExt and PeriodYear in that order, and Program
 * reads them by column index 0, 1 and 2.
 */
namespace ELRANIA
{
    public class QueryStrings
    {
        /// <summary>
        /// The inner query finds every name and year pair used more than once, and the join returns
        /// all rows of those pairs, including the one Program keeps. Rows with a null name or year
        /// never match the equality join, so they are not returned.
        /// </summary>
        public static string LiteSelect = @"SELECT r.Id,r.FileNameWithoutExt, r.PeriodYear FROM Reports r
        INNER JOIN (SELECT rr.FileNameWithoutExt, rr.PeriodYear, COUNT(*) AS CountOf
                        FROM Reports rr
                        GROUP BY rr.FileNameWithoutExt, rr.PeriodYear
                        HAVING COUNT(*)>1
                    ) dt ON r.FileNameWithoutExt =dt.FileNameWithoutExt AND r.PeriodYear = dt.PeriodYear";
        public static string LiteUpdate = @"UPDATE Reports SET FileNameWithoutExt = @FileName WHERE Id = @Id";
        /// <summary>
        /// IF NOT EXISTS lets this statement run again without error; creation fails while any
        /// duplicate pair remains.
        /// </summary>
        public static string LiteCreateUniqueIdx = @"CREATE UNIQUE INDEX IF NOT EXISTS idx_Reports_unique_FileNameWithoutExt_PeriodYear ON Reports (FileNameWithoutExt, PeriodYear);";
        public static string SqlSelect = @"SELECT r.[Id], r.[FileNameWithoutExt], r.[PeriodYear] FROM [Reports] r
        INNER JOIN (SELECT rr.[FileNameWithoutExt], rr.[PeriodYear], COUNT(*) AS CountOf
                        FROM [Reports] rr
                        GROUP BY rr.[FileNameWithoutExt], rr.[PeriodYear]
                        HAVING COUNT(*)>1
                    ) dt ON r.[FileNameWithoutExt] =dt.[FileNameWithoutExt] AND r.[PeriodYear] = dt.[PeriodYear]";
        public static string SqlUpdate = @"UPDATE [Reports] SET [FileNameWithoutExt] = @FileName WHERE [Id] = @Id";
        /// <summary>
        /// Unlike the SQLite statement this has no existence check, so a second run fails on the
        /// existing constraint and ExecuteConnect returns -1.
        /// </summary>
        public static string SqlCreateUniqueIdx = @"ALTER TABLE [Reports] ADD CONSTRAINT UC_FileNameWithoutExt_PeriodYear UNIQUE ([FileNameWithoutExt],[PeriodYear]);";
        public static string PgSelect = @"SELECT r.""Id"",r.""FileNameWithoutExt"", r.""PeriodYear"" FROM public.""Reports"" r
        INNER JOIN (SELECT rr.""FileNameWithoutExt"", rr.""PeriodYear"", COUNT(*) AS CountOf
                        FROM public.""Reports"" rr
                        GROUP BY rr.""FileNameWithoutExt"", rr.""PeriodYear""
                        HAVING COUNT(*)>1
                    ) dt ON r.""FileNameWithoutExt"" =dt.""FileNameWithoutExt"" AND r.""PeriodYear"" = dt.""PeriodYear""";
        /// <summary>
        /// Uses :name placeholders, which match the FileName and Id parameters added in
        /// ProcessPostgre.
        /// </summary>
        public static string PgUpdate = @"UPDATE public.""Reports"" SET ""FileNameWithoutExt"" = :FileName WHERE ""Id"" = :Id";
        public static string PgCreateUniqueIdx = @"ALTER TABLE public.""Reports"" ADD CONSTRAINT reports_unique_filenamewithoutext_periodyear UNIQUE(""FileNameWithoutExt"", ""PeriodYear"");
";
    }
}
