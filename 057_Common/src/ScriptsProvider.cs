/*
 * Holds the SQL text that Program runs: selects of the rows with non-null FileData, and updates
 * that set Hash by key.
 */
namespace ExecutableUpdates {
    using ExecutableUpdates.Common;
    using System.Data.OleDb;


    public class ScriptsProvider {
        public static string SelectTisketsData { get { return @"SELECT [Id], [FileData] FROM [Tickets] WHERE [FileData] IS NOT NULL"; } }
        public static string SelectMessagesData { get { return @"SELECT [ID], [FileData] FROM [Messages] WHERE [FileData] IS NOT NULL"; } }
        public static string UpdateTicketHash { get { return @"UPDATE [Tickets] SET [Hash] = @Hash WHERE [Id] = @Id;"; } }
        public static string UpdateMessageHash { get { return @"UPDATE [Messages] SET [Hash] = @Hash WHERE [ID] = @Id;"; } }
    }
}
