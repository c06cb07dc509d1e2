/*
 * Declares listing the monthly effect types related to a given request type.
 */
namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IMonthlyEffectTypeRepo
    {
        System.Collections.Generic.List<Entities.BasicData.MonthlyEffectType> GetByRelatedRequest(int requestTypeId);
    }
}
