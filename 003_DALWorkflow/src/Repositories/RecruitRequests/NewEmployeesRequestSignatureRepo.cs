using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class NewEmployeesRequestSignatureRepo : INewEmployeesRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public NewEmployeesRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
