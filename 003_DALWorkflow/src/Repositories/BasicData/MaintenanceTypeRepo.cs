/*
 * Stores the workflow context it is given and defines no queries or writes of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class MaintenanceTypeRepo : IMaintenanceTypeRepo
    {
        private readonly WorkflowContext _context;

        public MaintenanceTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
