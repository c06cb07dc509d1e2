/*
 * Reads every stored mobile app version row through the injected WorkflowContext.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    public class MobileAppVersionRepo : IMobileAppVersionRepo
    {
        private readonly WorkflowContext _context;

        public MobileAppVersionRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<WorkFlowMobileAppVersion> GetWorkFlowVersionNumbersList()
        {
            // AsNoTracking returns detached rows, so edits to the list are never saved through
            // this context; the whole table loads with no filter or order.
            return _context.WorkFlowMobileAppVersions.AsNoTracking().ToList();
        }
    }
}
