using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class KeepingTypesRepo : IkeepingTypesRepo
    {
        private readonly WorkflowContext _context;

        public KeepingTypesRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
