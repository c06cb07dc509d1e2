using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class HousingEmployeeRequestRepo : IHousingEmployeeRequestRepo
    {
        private readonly WorkflowContext _context;

        public HousingEmployeeRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
