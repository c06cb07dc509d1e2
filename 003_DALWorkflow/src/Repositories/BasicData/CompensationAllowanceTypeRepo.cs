/*
 * Holds the shared workflow context for compensation allowance types and defines no operations, so
 * nothing is read or written here.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class CompensationAllowanceTypeRepo : ICompensationAllowanceTypeRepo
    {
        private readonly WorkflowContext _context;

        public CompensationAllowanceTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
