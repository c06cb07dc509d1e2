/*
 * Declares one read: a promotion request by its long id.
 */
using DAL.Workflow.Entities.FinancialRequests;

namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface IPromotionRequestRepo
    {
        PromotionRequest GetById(long id);
    }
}
