using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Models;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IResignationRequestSignatureRepo
    {
        /// <summary>
        /// Saves the decision and moves the track on; returns the next signer's user code and its
        /// signature id, or 0 for both when the track has ended.
        /// </summary>
        int SaveSignature(ResignationRequestSignature entity, RequestType requestType, out long signatureId);
        int GetSignatureStepNumber(long signatureId);
        ResignationRequestSignature GetSignatureById(int id);
        List<ResignationRequest> GetRequestHistory(RequestSearchModel search);
        IQueryable<ResignationRequestSignature> GetResignationRequestSignaturesByUser(RequestSearchModel search);
        List<ResignationRequestSignature> GetResignationRequestsSignatures(int resignationRequestCode);
    }
}
