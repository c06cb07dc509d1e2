/*
 * Stages adds and removals of replacement organization structure rows, reads them untracked, and
 * finds the sections a manager is assigned to, all on a WorkflowContext this class disposes
 * itself. Rows are grouped per request by the pair RequestCode and RequestTypeCode, which
 * RemoveRange uses to clear one request's rows in one call.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.General;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.General
{
    public class ReplacementOrganizationStructureRepo : IReplacementOrganizationStructureRepo
    {

        #region property
        
        private WorkflowContext _context;

        #endregion

        #region constructor

        public ReplacementOrganizationStructureRepo(WorkflowContext context)
        {
            _context = context;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);

            // Take This Object Off The Finalization(Finalizer) Queue 
            // and prevent finalization code for this object from executing a second time.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Process only if mananged and unmanaged resources have
            // not been disposed of.
            if (!disposing) return;
            if (_context == null) return;
            _context.Dispose();
            _context = null;
        }

        #endregion

        public void AddRange(List<ReplacementOrganizationStructure> entity)
        {
            _context.ReplacementOrganizationStructures.AddRange(entity);
        }
        public IQueryable<ReplacementOrganizationStructure> GetAll()
        {
            return _context.ReplacementOrganizationStructures.AsNoTracking().AsQueryable();
        }

        /// <summary>
        /// Both codes must match, so rows with the same RequestCode under another request type are
        /// kept; the matching rows are loaded into the context first and then staged for deletion.
        /// </summary>
        public void RemoveRange(int requestCode,int requestTypeCode)
        {
            var list = _context.ReplacementOrganizationStructures.Where(e => e.RequestCode == requestCode && e.RequestTypeCode == requestTypeCode).ToList();
            _context.ReplacementOrganizationStructures.RemoveRange(list);
        }
        public void Remove(ReplacementOrganizationStructure entity)
        {
            _context.ReplacementOrganizationStructures.Remove(entity);
        }

        /// <summary>
        /// sectionCodes is not materialized, so it is composed into the Sections query as a
        /// subquery and one database query runs when the result is enumerated. Only active manager
        /// users with a non-null SectionCode count.
        /// </summary>
        public IQueryable<Section> GetManagerSections(int managerCode)
        {
            var sectionCodes = _context.SecurityUsers
                .Where(u => u.EmployeeCode == managerCode && u.UserTypeCode == UserType.Manager && u.IsActive && u.SectionCode != null)
                .Select(u => u.SectionCode);
            return _context.Sections.AsNoTracking().Where(s => sectionCodes.Contains(s.SectionCode));
        }

    }
}
