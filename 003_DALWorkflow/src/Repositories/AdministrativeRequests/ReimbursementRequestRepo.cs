/*
 * Keeps the WorkflowContext for the reimbursement request repository interface and adds no members
 * of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class ReimbursementRequestRepo : IReimbursementRequestRepo
    {
        private readonly WorkflowContext _context;

        public ReimbursementRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
