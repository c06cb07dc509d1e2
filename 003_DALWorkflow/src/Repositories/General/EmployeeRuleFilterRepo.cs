using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.General;

namespace DAL.Workflow.Repositories.General
{
    public class EmployeeRuleFilterRepo : IEmployeeRuleFilterRepo
    {
        private readonly WorkflowContext _context;

        public EmployeeRuleFilterRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
