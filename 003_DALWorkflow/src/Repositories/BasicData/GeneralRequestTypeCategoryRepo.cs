/*
 * Holds the shared workflow context for general request type categories and exposes no operations,
 * so nothing is read or written.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class GeneralRequestTypeCategoryRepo : IGeneralRequestTypeCategoryRepo
    {
        private readonly WorkflowContext _context;

        public GeneralRequestTypeCategoryRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
