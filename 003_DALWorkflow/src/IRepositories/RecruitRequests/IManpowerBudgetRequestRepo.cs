using System.Collections.Generic;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Models;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface IManpowerBudgetRequestRepo : IMasterRequestDetailRepo<WfManpowerBudgetRequest>
    {
        /// <summary>
        /// The positions of the section's active employees, with how many hold each.
        /// </summary>
        List<SectionPositionModel> GetSectionPositions(string sectionCode);
    }
}
