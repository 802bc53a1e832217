/*
 * Supplies the SQL for reading report ids and file names and for updating one report's
 * FileNameWithoutExt by id.
 */
namespace AddFileNameWithoutExt
{
    public static class ScriptsProvider
	{
		public static string FindReportsNamesScript()
		{
			return @"select t1.[Id], t1.[FileName]
					from Reports t1";
		}
		public static string UpdateReportNameWithoutExtScript()
		{
			return @"UPDATE Reports SET FileNameWithoutExt = ? WHERE [Id] = ?";
		}
	}
}
