using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Models;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface IPenaltyRequestSignaturesRepo
    {
        /// <summary>
        /// Saves the decision and moves the track on; returns the next signer's user code and its
        /// signature id, or 0 for both when the track has ended.
        /// </summary>
        int SaveSignature(PenaltyRequestSignature entity, RequestType requestType, out long signatureId);
        int GetSignatureStepNumber(long signatureId);
        PenaltyRequestSignature GetSignatureById(int id);
        List<PenaltyRequest> GetRequestHistory(RequestSearchModel search);
        IQueryable<PenaltyRequestSignature> GetPenaltyRequestSignatureByUser(RequestSearchModel search);
        List<PenaltyRequestSignature> GetPenaltyRequestSignature(int penaltyRequestCode);
    }
}
