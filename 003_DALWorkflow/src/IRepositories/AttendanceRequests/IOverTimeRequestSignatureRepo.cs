using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Models;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IOverTimeRequestSignatureRepo
    {
        List<OverTimeRequestSignature> GetOverTimeRequestsSignatures(long id);
        /// <summary>
        /// Saves the decision and moves the track on; returns the next signer's user id and its
        /// signature id, or 0 for both when the track has ended.
        /// </summary>
        int SaveSignature(OverTimeRequestSignature entity, RequestType requestType, out long signatureId);
        int GetSignatureStepNumber(long signatureId);
        OverTimeRequestSignature GetSignatureById(long id);
        List<OverTimeRequest> GetRequestHistory(RequestSearchModel search);
        IQueryable<OverTimeRequestSignature> GetOverTimeRequestSignaturesByUser(RequestSearchModel search);
    }
}
