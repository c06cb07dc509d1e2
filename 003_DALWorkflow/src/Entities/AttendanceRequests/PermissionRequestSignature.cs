/*
 * Entity for one signature step of a permission request: who signs, at which step and turn, the
 * decision, and when and with what comment. It implements ISignatureStep, using an explicit member
 * to map the interface's UserCode onto this class's UserId column.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    /// <summary>
    /// One step of a permission request's track: the signer, the turn and the decision.
    /// </summary>
    public class PermissionRequestSignature : ISignatureStep
    {
        [Key]
        public long PermissionRequestSignatureId { get; set; }
        /// <summary>
        /// Foreign key to PermissionRequest.PermissionRequestId.
        /// </summary>
        public long PermissionRequestId { get; set; }
        public int UserId { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        /// <summary>
        /// A WfRequestStatus code, not a flag.
        /// </summary>
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }

        [ForeignKey(nameof(PermissionRequestId))]
        public virtual PermissionRequest PermissionRequestCodeNavigation { get; set; }
        [ForeignKey(nameof(UserId))]
        public virtual SecurityUser UserCodeNavigation { get; set; }
        [ForeignKey(nameof(Approved))]
        public virtual WfRequestStatus WfRequestStatus { get; set; }

        /// <summary>
        /// Visible only through ISignatureStep. It forwards UserId and adds no column.
        /// </summary>
        int ISignatureStep.UserCode => UserId;
    }
}
