// Stand-in for the maker's SharedKernel connection data (not served by any registry): builds
// connection strings and opens connections, and holds the current branch and user. With the
// setting ConnectionData:DbProvider = Sqlite it builds them for the SQLite stand-in of SQL Server
// instead: one file per database under SqliteDataPath, opened only where it exists (the start-up
// migration creates the branch and payroll databases).
using Microsoft.Data.Sqlite;
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;

namespace SharedKernel.Global
{
    public static class ConnectionStringData
    {
        public static string BranchConnectionString { get; set; }
        public static string ErpClientConnectionString { get; set; }
        public static int BranchId { get; set; }
        public static int ActionBy { get; set; }

        public static string DbProvider { get; set; }
        public static string SqliteDataPath { get; set; } = "data";
        public static bool IsSqlite => string.Equals(DbProvider, "Sqlite", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Builds a connection string for the database on the server. A given SQL Server
        /// connection string is kept and only its server and database are replaced; without one,
        /// Windows authentication is used.
        /// </summary>
        public static string GetConnectionString(string connectionString, string serverName, string databaseName)
        {
            if (IsSqlite)
            {
                return new SqliteConnectionStringBuilder
                {
                    DataSource = Path.Combine(Path.GetFullPath(SqliteDataPath), (databaseName ?? string.Empty) + ".db"),
                    Mode = SqliteOpenMode.ReadWrite
                }.ConnectionString;
            }
            var builder = string.IsNullOrEmpty(connectionString)
                ? new SqlConnectionStringBuilder { IntegratedSecurity = true, MultipleActiveResultSets = true }
                : new SqlConnectionStringBuilder(connectionString);
            builder.DataSource = serverName ?? string.Empty;
            builder.InitialCatalog = databaseName ?? string.Empty;
            return builder.ConnectionString;
        }

        /// <summary>
        /// A connection to the database of the connection string, not yet open. On the SQLite
        /// stand-in it knows the T-SQL functions and forms the given SQL uses.
        /// </summary>
        public static DbConnection CreateConnection(string connectionString)
        {
            if (!IsSqlite)
                return new SqlConnection(connectionString);

            var connection = new SqliteTSqlConnection(connectionString);
            connection.StateChange += (sender, e) =>
            {
                if (e.CurrentState == System.Data.ConnectionState.Open)
                    AddSqlServerFunctions((SqliteConnection)sender);
            };
            return connection;
        }

        /// <summary>
        /// Registers on a SQLite connection the SQL Server functions that the code's SQL calls.
        /// </summary>
        public static void AddSqlServerFunctions(SqliteConnection connection)
        {
            connection.CreateFunction("GETDATE", () => DateTime.Now);
            connection.CreateFunction("ISNULL", (object value, object replacement) => value ?? replacement);
            connection.CreateFunction("SCOPE_IDENTITY", () => SQLitePCL.raw.sqlite3_last_insert_rowid(connection.Handle));
        }
    }
}
