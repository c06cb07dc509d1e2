using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class VehicleRequestRepo : IVehicleRequestRepo
    {
        private readonly WorkflowContext _context;

        public VehicleRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
