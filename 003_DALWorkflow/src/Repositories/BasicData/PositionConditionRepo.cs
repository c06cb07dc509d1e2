/*
 * Lists a position's active conditions, read without change tracking.
 */
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class PositionConditionRepo : IPositionConditionRepo
    {
        private readonly WorkflowContext _context;

        public PositionConditionRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<PositionCondition> GetByPosition(string positionCode)
        {
            // Inactive rows are left out, and sorting by PositionConditionCode gives a stable
            // order; an unknown position code yields an empty list.
            return _context.PositionConditions.AsNoTracking()
                .Where(p => p.PositionCode == positionCode && p.IsActive)
                .OrderBy(p => p.PositionConditionCode).ToList();
        }
    }
}
