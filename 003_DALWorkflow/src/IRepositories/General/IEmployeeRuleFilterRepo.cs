/*
 * Gives EmployeeRuleFilter entities the generic int-keyed repository operations unchanged.
 */
using DAL.Workflow.Entities.General;

namespace DAL.Workflow.IRepositories.General
{
    public interface IEmployeeRuleFilterRepo : IGenericRepository<EmployeeRuleFilter, int>
    {
    }
}
