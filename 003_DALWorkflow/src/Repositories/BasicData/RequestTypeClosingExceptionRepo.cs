using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class RequestTypeClosingExceptionRepo : IRequestTypeClosingExceptionRepo
    {
        private readonly WorkflowContext _context;

        public RequestTypeClosingExceptionRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
