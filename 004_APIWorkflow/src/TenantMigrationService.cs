using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using SharedKernel.Global;
using Microsoft.EntityFrameworkCore;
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
                    // The T-SQL migrations can't run on the SQLite stand-in: the schema comes from the model.
                    options.UseSqlite(connectionString);
                    using var context = new WorkflowContext(options.Options);
                    await context.Database.EnsureCreatedAsync();
                }
                else
                {
                    options.UseSqlServer(connectionString, x => x.MigrationsAssembly("Migrations.Workflow"));
                    using var context = new WorkflowContext(options.Options);
                    await context.Database.MigrateAsync();
                }
            }
        }
    }
}
