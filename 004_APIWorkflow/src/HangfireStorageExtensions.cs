using Hangfire;
using Hangfire.SqlServer;
using SharedKernel.Global;

namespace API.Workflow
{
    public static class HangfireStorageExtensions
    {
        /// <summary>
        /// Hangfire's storage on the program's database; the in-memory storage is the SQLite stand-in's.
        /// </summary>
        public static IGlobalConfiguration UseWorkflowStorage(this IGlobalConfiguration configuration, string connectionString, SqlServerStorageOptions options)
        {
            return ConnectionStringData.IsSqlite ? configuration.UseInMemoryStorage() : configuration.UseSqlServerStorage(connectionString, options);
        }
    }
}
