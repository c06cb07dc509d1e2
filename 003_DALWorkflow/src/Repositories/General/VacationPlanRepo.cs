/*
 * Saves monthly vacation plans as one row per employee, month and year, and reads them with their
 * employee loaded. Edit works as an insert-or-update on that triple, and the class disposes the
 * WorkflowContext it was given.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories.General;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.General
{
    public class VacationPlanRepo: IVacationPlanRepo
    {
        private WorkflowContext _context;

        #region constructors

        public VacationPlanRepo(WorkflowContext context)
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

        #region method

        /// <summary>
        /// With no stored plan for the same employee, month and year the entity is added as new;
        /// SingleOrDefault throws if more than one such row exists.
        /// </summary>
        public void Edit(WfVacationPlan entity)
        {
            WfVacationPlan original =  _context.WfVacationPlans.SingleOrDefault(p => p.EmployeeCode == entity.EmployeeCode && p.Month == entity.Month && p.Year == entity.Year);
            if (original == null)
            {
                _context.WfVacationPlans.Add(entity);
                return;
            }
            // The stored key is copied in first so SetValues, which also copies the key, leaves it
            // unchanged; an incoming plan with code 0 still updates stored row 12.
            entity.VacationPlanCode = original.VacationPlanCode;
            _context.Entry(original).CurrentValues.SetValues(entity);

        }

        /// <summary>
        /// Results are untracked, so changes made to the returned plans are not saved; Edit is the
        /// path for updates.
        /// </summary>
        public IQueryable<WfVacationPlan> GetAll()
        {
            return _context.WfVacationPlans.Include(p => p.EmployeeCodeNavigation).AsNoTracking();
        }
        #endregion

    }
}
