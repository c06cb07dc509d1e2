// Stand-in for the maker's SharedKernel connection data (not served by any registry): builds
// SQL Server connection strings and holds the current branch and user.
using System.Data.SqlClient;

namespace SharedKernel.Global
{
    public static class ConnectionStringData
    {
        public static string BranchConnectionString { get; set; }
        public static string ErpClientConnectionString { get; set; }
        public static int BranchId { get; set; }
        public static int ActionBy { get; set; }

        /// <summary>
        /// Builds a SQL Server connection string for the database on the server. A given
        /// connection string is kept and only its server and database are replaced; without one,
        /// Windows authentication is used.
        /// </summary>
        public static string GetConnectionString(string connectionString, string serverName, string databaseName)
        {
            var builder = string.IsNullOrEmpty(connectionString)
                ? new SqlConnectionStringBuilder { IntegratedSecurity = true, MultipleActiveResultSets = true }
                : new SqlConnectionStringBuilder(connectionString);
            builder.DataSource = serverName ?? string.Empty;
            builder.InitialCatalog = databaseName ?? string.Empty;
            return builder.ConnectionString;
        }
    }
}
