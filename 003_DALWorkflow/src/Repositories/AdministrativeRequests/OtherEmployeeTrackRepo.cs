using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class OtherEmployeeTrackRepo : IOtherEmployeeTrackRepo<WfOtherEmployeeTrack>
    {
        private readonly WorkflowContext _context;

        public OtherEmployeeTrackRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
