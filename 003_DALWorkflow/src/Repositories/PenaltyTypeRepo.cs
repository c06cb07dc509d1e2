/*
 * Reads and updates penalty type rows. GetAll hands out detached copies, while GetById, Edit and
 * GetAllQueryable work on tracked entities, so their changes are written when the context is
 * saved.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    public class PenaltyTypeRepo : IPenaltyTypeRepo
    {
        private WorkflowContext _context;

        public PenaltyTypeRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<PenaltiesList> GetAll()
        {
            return _context.PenaltiesLists.AsNoTracking().ToList();
        }

        /// <summary>
        /// Find looks among tracked rows before it queries, and returns null when no row has this
        /// key.
        /// </summary>
        public PenaltiesList GetById(short id)
        {
            return _context.PenaltiesLists.Find(id);
        }

        /// <summary>
        /// Copies each penalty onto its stored row; penalties not stored are skipped.
        /// </summary>
        public void Edit(List<PenaltiesList> PenaltiesListList)
        {
            foreach (var penalty in PenaltiesListList)
            {
                // SetValues copies matching scalar properties from the incoming object onto the
                // tracked row and marks only the changed ones as modified; the incoming object
                // itself is never attached.
                var stored = _context.PenaltiesLists.Find(penalty.PenaltyCode);
                if (stored != null)
                    _context.Entry(stored).CurrentValues.SetValues(penalty);
            }
        }

        /// <summary>
        /// Unlike GetAll, this query is tracked, and it runs only when the caller enumerates it.
        /// </summary>
        public IQueryable<PenaltiesList> GetAllQueryable()
        {
            return _context.PenaltiesLists;
        }

        public void Dispose()
        {
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }
    }
}
