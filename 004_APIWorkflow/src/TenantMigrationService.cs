using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using Dapper;
using SharedKernel.Global;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using System;
using System.IO;
using System.Threading.Tasks;

namespace API.Workflow
{
    /// <summary>
    /// Brings the workflow database of every branch of the tenant's client up to date.
    /// </summary>
    public class TenantMigrationService
    {
        private readonly TenantContext _tenant;
        private readonly ITenantResolver _tenantResolver;

        public TenantMigrationService(TenantContext tenant, ITenantResolver tenantResolver)
        {
            _tenant = tenant;
            _tenantResolver = tenantResolver;
        }

        public async Task MigrateAllAsync()
        {
            foreach (var branch in await _tenantResolver.GetBranchLstAsync(_tenant.ClientCode))
            {
                string connectionString = ConnectionStringData.GetConnectionString(null, branch.ServerName, branch.DataBaseName);
                var options = new DbContextOptionsBuilder<WorkflowContext>();
                if (ConnectionStringData.IsSqlite)
                {
                    // The T-SQL migrations can't run on the SQLite stand-in: the schema comes from the
                    // model, and the tables only the code's SQL names from stubs/sqlite/branch.sql; the
                    // branch's payroll database gets the tables the payroll sync writes. Only here are
                    // the stand-in's missing database files created.
                    options.UseSqlite(Creating(connectionString));
                    using var context = new WorkflowContext(options.Options);
                    await context.Database.EnsureCreatedAsync();
                    await context.Database.ExecuteSqlRawAsync(Script("branch"));
                    using var payroll = new SqliteConnection(Creating(ConnectionStringData.GetConnectionString(null, branch.PayrollServerName, branch.PayrollDataBaseName)));
                    await payroll.ExecuteAsync(Script("payroll"));
                }
                else
                {
                    options.UseSqlServer(connectionString, x => x.MigrationsAssembly("Migrations.Workflow"));
                    using var context = new WorkflowContext(options.Options);
                    await context.Database.MigrateAsync();
                }
            }
        }

        private static string Creating(string connectionString)
        {
            return new SqliteConnectionStringBuilder(connectionString) { Mode = SqliteOpenMode.ReadWriteCreate }.ConnectionString;
        }

        private static string Script(string name)
        {
            return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sqlite", name + ".sql"));
        }
    }
}
