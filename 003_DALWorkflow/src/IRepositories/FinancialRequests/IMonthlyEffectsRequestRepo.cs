/*
 * Declares monthly effects request reads and edits, plus adding a MonthlyEffectsHistory entry.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.FinancialRequests;

namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface IMonthlyEffectsRequestRepo
    {
        WfMasterRequest GetById(int id);
        void Edit(MonthlyEffectsRequest entity);
        void AddMonthlyEffectsHistory(MonthlyEffectsHistory entity);
    }
}
