/*
 * Gives EmployeeRuleFilterDetail entities the generic int-keyed repository with no additions.
 */
using DAL.Workflow.Entities.General;

namespace DAL.Workflow.IRepositories.General
{
    public interface IEmployeeRuleFilterDetailRepo : IGenericRepository<EmployeeRuleFilterDetail, int>
    {
    }
}
