/*
 * Entity for one signature step of a combined vacation request, stored in
 * WF_CombinedVacationRequestSignatures and exposed through ISignatureStep. Each row ties a
 * request, a signing user and a step number together and records the decision and when and how it
 * was signed.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    [Table("WF_CombinedVacationRequestSignatures")]
    public class CombinedVacationRequestSignature : ISignatureStep
    {
        [Key]
        public long VacationRequestSignatureCode { get; set; }
        /// <summary>
        /// Foreign key to CombinedVacationRequest.CombinedVacationRequestId, so both must stay
        /// long.
        /// </summary>
        public long VacationRequestCode { get; set; }
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        /// <summary>
        /// A status code rather than a yes/no flag: it is the foreign key to WfRequestStatus, so
        /// every value must exist in that table.
        /// </summary>
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        /// <summary>
        /// The time is kept as text, apart from SignatureDate, so the two must be written together.
        /// </summary>
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }
        [ForeignKey("VacationRequestCode")]
        public virtual CombinedVacationRequest VacationRequestCodeNavigation { get; set; }
        [ForeignKey("UserCode")]
        public virtual SecurityUser UserCodeNavigation { get; set; }
        [ForeignKey("Approved")]
        public virtual WfRequestStatus WfRequestStatus { get; set; }
    }
}
