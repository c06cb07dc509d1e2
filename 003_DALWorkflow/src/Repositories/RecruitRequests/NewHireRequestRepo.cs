using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;
using System.Linq;
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class NewHireRequestRepo : INewHireRequestRepo
    {
        private readonly WorkflowContext _context;

        public NewHireRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public WF_NewHireRequest GetById(int id)
        {
            return _context.WF_NewHireRequests
                .Include(p => p.NewHireRequestSignatures)
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.CreatedByNavigation)
                .FirstOrDefault(p => p.NewHireRequestCode == id);
        }

        /// <summary>
        /// True once any signer has approved or refused the request.
        /// </summary>
        public bool CheckNewHireRequestHaveAnyApproval(int newHireRequestCode)
        {
            return _context.WF_NewHireRequestSignatures.Any(p => p.NewHireRequestCode == newHireRequestCode && (p.Approved == 1 || p.Approved == 2));
        }
    }
}
