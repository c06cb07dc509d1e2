using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Models;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IPermissionRequestSignatureRepo
    {
        /// <summary>
        /// Saves the decision and moves the track on; returns the next signer's user id, or 0 when
        /// the track has ended.
        /// </summary>
        int SaveSignature(PermissionRequestSignature entity, RequestType requestType, out long signatureId);
        IQueryable<PermissionRequestSignature> GetPermissionRequestSignaturesByUser(RequestSearchModel search);
        PermissionRequestSignature GetSignatureById(long id);
        IQueryable<PermissionRequest> GetRequestHistory(RequestSearchModel search);
        List<PermissionRequestSignature> GetPermissionRequestsSignatures(long requestId);
    }
}
