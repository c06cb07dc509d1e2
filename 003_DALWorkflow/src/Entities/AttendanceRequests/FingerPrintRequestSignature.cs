/*
 * Entity for one signature step of a fingerprint request, holding the signer, step number, turn,
 * decision and signing details. Its key and foreign key columns use Id names. ISignatureStep
 * expects UserCode, so an explicit interface member maps that to UserId. The request's
 * InverseProperty attribute ties these rows to FingerPrintRequest.FingerPrintRequestSignature.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    /// <summary>
    /// One step of a fingerprint request's track: the signer, the turn and the decision.
    /// </summary>
    public class FingerPrintRequestSignature : ISignatureStep
    {
        [Key]
        public long FingerPrintRequestSignatureId { get; set; }
        /// <summary>
        /// Foreign key to FingerPrintRequest.FingerPrintRequestId.
        /// </summary>
        public long FingerPrintRequestId { get; set; }
        public int UserId { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        /// <summary>
        /// A status code, foreign key into WfRequestStatus.
        /// </summary>
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }

        [ForeignKey(nameof(FingerPrintRequestId))]
        public virtual FingerPrintRequest FingerPrintRequestCodeNavigation { get; set; }
        [ForeignKey(nameof(UserId))]
        public virtual SecurityUser UserCodeNavigation { get; set; }
        [ForeignKey(nameof(Approved))]
        public virtual WfRequestStatus WfRequestStatus { get; set; }

        /// <summary>
        /// An explicit implementation, so it is seen only through ISignatureStep. It reads UserId
        /// and keeps no value of its own.
        /// </summary>
        int ISignatureStep.UserCode => UserId;
    }
}
