/*
 * Edits keep the stored creator and creation date: the stored Audit's creation fields are written
 * onto the incoming Audit before values are copied.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using SharedKernel.Global.Entities;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Generic repository for entities with an owned Audit; an edit keeps the stored creation data.
    /// </summary>
    public class GenericAuditRepository<T, TId> : GenericRepository<T, TId>, IGenericAuditRepository<T, TId> where T : class
    {
        public GenericAuditRepository(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// This hides the base Edit rather than overriding it, so a caller holding this object as
        /// GenericRepository&lt;T, TId&gt; reaches the base version.
        /// </summary>
        public new void Edit(TId id, T entity)
        {
            var stored = DbSet.Find(id);
            var auditProperty = typeof(T).GetProperty("Audit");
            // Applies only when a distinct stored row exists and both objects carry a CreateModify
            // Audit. Otherwise the base Edit alone runs.
            if (stored != null && !ReferenceEquals(stored, entity) && auditProperty != null
                && auditProperty.GetValue(stored) is CreateModify storedAudit
                && auditProperty.GetValue(entity) is CreateModify audit)
            {
                audit.CreatedBy = storedAudit.CreatedBy;
                audit.CreationDate = storedAudit.CreationDate;
                base.Edit(id, entity);
                // SetValues on the entity copies scalar properties only, so the stored owned Audit
                // is updated here separately.
                Context.Entry(storedAudit).CurrentValues.SetValues(audit);
                return;
            }
            base.Edit(id, entity);
        }
    }
}
