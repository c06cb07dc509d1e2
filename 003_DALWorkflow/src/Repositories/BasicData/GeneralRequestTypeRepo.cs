/*
 * Holds the shared workflow context for general request types and exposes no operations, so
 * nothing is read or written.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class GeneralRequestTypeRepo : IGeneralRequestTypeRepo
    {
        private readonly WorkflowContext _context;

        public GeneralRequestTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
