/*
 * Reads the monthly effect types linked to one request type from the workflow context.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.BasicData
{
    public class MonthlyEffectTypeRepo : IMonthlyEffectTypeRepo
    {
        private readonly WorkflowContext _context;

        public MonthlyEffectTypeRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The monthly effect types that requests of the given type use.
        /// </summary>
        public List<MonthlyEffectType> GetByRelatedRequest(int requestTypeId)
        {
            // AsNoTracking returns detached copies, so later edits to them are not saved by
            // SaveChanges; an id with no linked rows gives an empty list.
            return _context.MonthlyEffectTypes.AsNoTracking().Where(t => t.RelatedRequestId == requestTypeId).ToList();
        }
    }
}
