using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class ResignationRequestRepo : IResignationRequestRepo
    {
        private readonly WorkflowContext _context;

        public ResignationRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
