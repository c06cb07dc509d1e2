using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class ResignationRequestSignatureRepo : IResignationRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public ResignationRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
