using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.ApplicationContext
{
    /// <summary>
    /// The branch database: one DbSet for each entity, the DbConfiguration classes applied.
    /// </summary>
    public class WorkflowContext : DbContext
    {
        public WorkflowContext(DbContextOptions<WorkflowContext> options) : base(options)
        {
        }

        #region DbSets
        // DbSets: one line per entity, kept in name order.
        #endregion

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.ApplyConfigurationsFromAssembly(typeof(WorkflowContext).Assembly);
            base.OnModelCreating(modelBuilder);
        }
    }
}
