using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Models;

namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface IPromotionRequestSignaturRepo
    {
        List<PromotionRequestSignature> GetPromotionRequestSignature(long id);
        IQueryable<PromotionRequestSignature> GetPromotionRequestSignatureByUser(RequestSearchModel search);
        PromotionRequestSignature GetSignatureById(long id);
        List<PromotionRequest> GetRequestHistory(RequestSearchModel search);
        /// <summary>
        /// Stores the signer's decision and moves the chain on; returns the next signer's user code, or 0.
        /// </summary>
        int SaveSignature(PromotionRequestSignature signature, RequestType requestType, out long signatureCode);
    }
}
