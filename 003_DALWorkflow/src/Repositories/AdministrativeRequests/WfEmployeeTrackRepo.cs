using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class WfEmployeeTrackRepo : IWfEmployeeTrackRepo<WfEmployeeTrack>
    {
        private readonly WorkflowContext _context;

        public WfEmployeeTrackRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
