/*
 * Entity for one signature step of a change day off request, recording the signer, step number,
 * turn, decision and signing details. It implements ISignatureStep, whose UserCode is mapped onto
 * the UserId column by an explicit member.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    /// <summary>
    /// One step of a change day off request's track: the signer, the turn and the decision.
    /// </summary>
    public class WF_ChangeDayoffRequestSignature : ISignatureStep
    {
        [Key]
        public long ChangeDayoffRequestSignatureId { get; set; }
        /// <summary>
        /// Foreign key to WF_ChangeDayoffRequest.ChangeDayoffRequestId.
        /// </summary>
        public long ChangeDayoffRequestId { get; set; }
        public int UserId { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        /// <summary>
        /// A WfRequestStatus code used as the step's decision.
        /// </summary>
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }

        [ForeignKey(nameof(ChangeDayoffRequestId))]
        public virtual WF_ChangeDayoffRequest WF_ChangeDayoffRequest { get; set; }
        [ForeignKey(nameof(UserId))]
        public virtual SecurityUser SecurityUser { get; set; }
        [ForeignKey(nameof(Approved))]
        public virtual WfRequestStatus WF_RequestStatus { get; set; }

        /// <summary>
        /// Read only through ISignatureStep, and returns UserId unchanged.
        /// </summary>
        int ISignatureStep.UserCode => UserId;
    }
}
