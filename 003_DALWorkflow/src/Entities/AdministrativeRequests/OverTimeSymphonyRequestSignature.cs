/*
 * Maps WF_OverTimeSymphonyRequestSignatures, signing rows that refer to an overtime request. Each
 * row holds a user, step, turn, status and signature date, time and comment.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    [Table("WF_OverTimeSymphonyRequestSignatures")]
    public class OverTimeSymphonyRequestSignature
    {
        [Key]
        public long OverTimeSymphonyRequestSignatureId { get; set; }
        public int OverTimeRequestId { get; set; }
        public int UserId { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        /// <summary>
        /// OverTimeRequest has no collection matching this type, so this is a one-way link through
        /// OverTimeRequestId.
        /// </summary>
        [ForeignKey("OverTimeRequestId")]
        public virtual OverTimeRequest OverTimeSymphonyRequestnavigation { get; set; }
        [ForeignKey("UserId")]
        public virtual SecurityUser SecurityUser { get; set; }
        [ForeignKey("Approved")]
        public virtual WfRequestStatus WfRequestStatus { get; set; }
    }
}
