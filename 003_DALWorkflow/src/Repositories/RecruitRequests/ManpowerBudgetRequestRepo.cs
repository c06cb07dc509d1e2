/*
 * Manpower budget request repository on MasterRequestDetailRepo that also counts the positions
 * held in a section.
 */
using System.Collections.Generic;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories.RecruitRequests;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class ManpowerBudgetRequestRepo : MasterRequestDetailRepo<WfManpowerBudgetRequest>, IManpowerBudgetRequestRepo
    {
        public ManpowerBudgetRequestRepo(WorkflowContext context) : base(context, p => p.WF_ManpowerBudgetRequestNavigations)
        {
        }

        /// <summary>
        /// This is an inner join, so employees whose PositionCode matches no position are dropped,
        /// and positions with no active employee in the section never appear. Two active employees
        /// in position A and one in B give A with 2 and B with 1, ordered by code.
        /// </summary>
        public List<SectionPositionModel> GetSectionPositions(string sectionCode)
        {
            return (from e in _context.Employees.AsNoTracking()
                    where e.SectionCode == sectionCode && e.IsActive
                    join p in _context.Positions on e.PositionCode equals p.PositionCode
                    group p by new { p.PositionCode, p.Name, p.ArabicName } into g
                    select new SectionPositionModel
                    {
                        PositionCode = g.Key.PositionCode,
                        Name = g.Key.Name,
                        ArabicName = g.Key.ArabicName,
                        EmployeesCount = g.Count()
                    }).OrderBy(p => p.PositionCode).ToList();
        }
    }
}
