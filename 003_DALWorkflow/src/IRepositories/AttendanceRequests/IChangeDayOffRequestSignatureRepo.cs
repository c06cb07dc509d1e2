using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Models;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IChangeDayOffRequestSignatureRepo
    {
        /// <summary>
        /// The requests the searching user has already signed.
        /// </summary>
        IQueryable<WF_ChangeDayoffRequest> GetRequestHistory(RequestSearchModel search);
        /// <summary>
        /// The searching user's signatures that have reached their turn, with their requests.
        /// </summary>
        IQueryable<WF_ChangeDayoffRequestSignature> GetChangeDayoffRequestSignatureByUser(RequestSearchModel search);
        WF_ChangeDayoffRequestSignature GetSignatureById(long id);
        /// <summary>
        /// Saves the decision and moves the track on; returns the next signer's user id, or 0 when
        /// the track has ended.
        /// </summary>
        int SaveSignature(WF_ChangeDayoffRequestSignature entity, RequestType requestType, out long signatureId);
        int GetSignatureStepNumber(long signatureId);
        /// <summary>
        /// All signatures of the request, in step order, with their signers and statuses.
        /// </summary>
        List<WF_ChangeDayoffRequestSignature> GetChangeDayoffRequestSignature(long requestId);
    }
}
