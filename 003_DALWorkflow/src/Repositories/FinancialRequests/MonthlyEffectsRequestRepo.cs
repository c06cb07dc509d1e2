/*
 * Loads and updates monthly-effects requests and records their history. GetById reads through the
 * master request and includes its monthly-effects rows. Edit and AddMonthlyEffectsHistory only
 * change tracking state, and the caller's save writes them.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.IRepositories.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class MonthlyEffectsRequestRepo : IMonthlyEffectsRequestRepo
    {
        private readonly WorkflowContext _context;

        public MonthlyEffectsRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The request with its MonthlyEffectsRequestNavigations; null when it does not exist.
        /// </summary>
        public WfMasterRequest GetById(int id)
        {
            // The lookup is by MasterRequestCode on WfMasterRequests, so the id is a master
            // request code. The result is tracked.
            return _context.WfMasterRequests.Include(p => p.MonthlyEffectsRequestNavigations).FirstOrDefault(p => p.MasterRequestCode == id);
        }

        public void Edit(MonthlyEffectsRequest entity)
        {
            // Setting the state attaches a detached entity and marks every column modified, so all
            // of them are written on save.
            _context.Entry(entity).State = EntityState.Modified;
        }

        public void AddMonthlyEffectsHistory(MonthlyEffectsHistory entity)
        {
            _context.MonthlyEffectsHistories.Add(entity);
        }
    }
}
