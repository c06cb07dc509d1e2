/*
 * Stages Basis rows in the workflow context. Adds, edits and removals are only queued, and nothing
 * here calls SaveChanges, so the caller commits them. Edits reconcile a passed object with any
 * instance the context already tracks.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DAL.Workflow.Repositories
{
    public class BasisConfigurationRepo : IBasisConfigurationRepo
    {
        private WorkflowContext _context;

        public BasisConfigurationRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns the DbSet itself as IQueryable, so the query runs only when the caller
        /// enumerates it; nothing is awaited here.
        /// </summary>
        public IQueryable<Basis> GetAllAsync()
        {
            return _context.Bases;
        }

        public async Task<Basis> GetByIdAsync(int BandCode)
        {
            return await _context.Bases.FindAsync(BandCode);
        }

        public async Task AddAsync(Basis entity)
        {
            await _context.Bases.AddAsync(entity);
        }

        public async Task AddListAsync(IEnumerable<Basis> entities)
        {
            await _context.Bases.AddRangeAsync(entities);
        }

        public async Task EditAsync(Basis entity)
        {
            // FindAsync checks already tracked entities before it queries, which lets the next
            // test tell a separate copy from the tracked instance.
            var stored = await _context.Bases.FindAsync(entity.BandCode);
            // Update attaches the entity as Modified when no row is stored or the entity already
            // is the tracked one. Otherwise its values are copied onto the tracked row, because
            // attaching a second instance with the same key makes EF Core throw.
            if (stored == null || ReferenceEquals(stored, entity))
                _context.Bases.Update(entity);
            else
                _context.Entry(stored).CurrentValues.SetValues(entity);
        }

        public async Task EditListAsync(IEnumerable<Basis> entities)
        {
            // Each edit is awaited before the next starts, since a DbContext does not allow
            // overlapping operations.
            foreach (var entity in entities)
                await EditAsync(entity);
        }

        public Task RemoveAsync(Basis entity)
        {
            _context.Bases.Remove(entity);
            return Task.CompletedTask;
        }

        public void Dispose()
        {
            // A second call returns here because the first one sets the context to null.
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }
    }
}
