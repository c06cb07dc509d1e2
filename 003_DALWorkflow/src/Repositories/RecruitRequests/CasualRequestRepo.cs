using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;
using System.Linq;
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class CasualRequestRepo : ICasualRequestRepo
    {
        private readonly WorkflowContext _context;

        public CasualRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public WF_CasualRequest GetById(int id)
        {
            return _context.WF_CasualRequests
                .Include(p => p.WF_CasualRequestSignature)
                .Include(p => p.WF_Track)
                .Include(p => p.CreatorUser)
                .FirstOrDefault(p => p.CasualRequestCode == id);
        }
    }
}
