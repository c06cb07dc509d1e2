/*
 * Loads one promotion request by its code, together with its signatures, track and department
 * approval status, through the workflow context given at construction.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;
using System.Linq;
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class PromotionRequestRepo : IPromotionRequestRepo
    {
        private readonly WorkflowContext _context;

        public PromotionRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The query is tracked, so the returned request can be changed and saved through the same
        /// context; it returns null when no request has the code.
        /// </summary>
        public PromotionRequest GetById(long id)
        {
            return _context.PromotionRequests
                .Include(p => p.PromotionRequestSignatureNavigation)
                .Include(p => p.TrackCodeNavgation)
                .Include(p => p.DepartmentApprovalStatusCodeNavgation)
                .FirstOrDefault(p => p.PromotionRequestCode == id);
        }
    }
}
