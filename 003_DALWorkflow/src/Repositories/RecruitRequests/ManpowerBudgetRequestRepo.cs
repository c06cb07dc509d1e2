using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class ManpowerBudgetRequestRepo : IManpowerBudgetRequestRepo
    {
        private readonly WorkflowContext _context;

        public ManpowerBudgetRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The request with its WF_ManpowerBudgetRequestNavigations; null when it does not exist.
        /// </summary>
        public WfMasterRequest GetById(int id)
        {
            return _context.WfMasterRequests.Include(p => p.WF_ManpowerBudgetRequestNavigations).FirstOrDefault(p => p.MasterRequestCode == id);
        }
    }
}
