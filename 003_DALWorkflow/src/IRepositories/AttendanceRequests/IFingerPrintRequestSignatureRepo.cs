using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Models;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IFingerPrintRequestSignatureRepo
    {
        /// <summary>
        /// Saves the decision and moves the track on; returns the next signer's user id, or 0 when
        /// the track has ended.
        /// </summary>
        int SaveSignature(FingerPrintRequestSignature entity, RequestType requestType, out long signatureId);
        IQueryable<FingerPrintRequestSignature> GetFingerPrintRequestSignatureByUser(RequestSearchModel search);
        FingerPrintRequestSignature GetSignatureById(long id);
        IQueryable<FingerPrintRequest> GetRequestHistory(RequestSearchModel search);
        List<FingerPrintRequestSignature> GetFingerPrintRequestSignature(long requestId);
    }
}
