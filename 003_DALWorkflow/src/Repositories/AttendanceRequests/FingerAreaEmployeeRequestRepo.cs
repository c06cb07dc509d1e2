/*
 * Loads a master workflow request with its finger-area employee lines, and marks an edited line
 * for update in the shared workflow context.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class FingerAreaEmployeeRequestRepo : IFingerAreaEmployeeRequestRepo
    {
        private readonly WorkflowContext _context;

        public FingerAreaEmployeeRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The request with its FingerAreaEmployeeRequestNavigations; null when it does not exist.
        /// </summary>
        public WfMasterRequest GetById(int id)
        {
            return _context.WfMasterRequests.Include(p => p.FingerAreaEmployeeRequestNavigations).FirstOrDefault(p => p.MasterRequestCode == id);
        }

        public void Edit(FingerAreaEmployeeRequest entity)
        {
            // Marking the entry Modified attaches an untracked entity and flags every property as
            // changed, so the whole row is written at the next save, not only the fields that
            // differ.
            _context.Entry(entity).State = EntityState.Modified;
        }
    }
}
