/*
 * Keeps the workflow context it is given and defines no vehicle type access.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class VehicleTypeRepo : IVehicleTypeRepo
    {
        private readonly WorkflowContext _context;

        public VehicleTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
