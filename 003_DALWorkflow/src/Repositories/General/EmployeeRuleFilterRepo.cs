/*
 * Gives EmployeeRuleFilter rows, keyed by int, the shared generic reads and writes over the
 * workflow context and adds nothing of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories.General;

namespace DAL.Workflow.Repositories.General
{
    public class EmployeeRuleFilterRepo : GenericRepository<EmployeeRuleFilter, int>, IEmployeeRuleFilterRepo
    {
        public EmployeeRuleFilterRepo(WorkflowContext context) : base(context)
        {
        }
    }
}
