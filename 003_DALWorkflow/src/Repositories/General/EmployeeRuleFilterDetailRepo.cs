using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.General;

namespace DAL.Workflow.Repositories.General
{
    public class EmployeeRuleFilterDetailRepo : IEmployeeRuleFilterDetailRepo
    {
        private readonly WorkflowContext _context;

        public EmployeeRuleFilterDetailRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
