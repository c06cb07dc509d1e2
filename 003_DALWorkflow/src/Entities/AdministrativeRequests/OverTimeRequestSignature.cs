/*
 * Maps WF_OverTimeRequestSignatures, the department-track signing steps of an overtime request,
 * and adapts them to ISignatureStep. Two members need adapting: UserId and the nullable Turn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    [Table("WF_OverTimeRequestSignatures")]
    public class OverTimeRequestSignature : ISignatureStep
    {
        [Key]
        public long OverTimeRequestSignatureId { get; set; }
        public int OverTimeRequestId { get; set; }
        public int UserId { get; set; }
        public int? UserTypeId { get; set; }
        public int StepNumber { get; set; }
        public byte? Turn { get; set; }
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }

        /// <summary>
        /// InverseProperty binds this link to WfOverTimeRequestSignatures; without it, the two
        /// signature collections on OverTimeRequest would make the pairing ambiguous.
        /// </summary>
        [ForeignKey("OverTimeRequestId")]
        [InverseProperty("WfOverTimeRequestSignatures")]
        public virtual OverTimeRequest OverTimeRequestCodeNavigation { get; set; }
        [ForeignKey("Approved")]
        public virtual WfRequestStatus WfRequestStatus { get; set; }
        [ForeignKey("UserId")]
        public virtual SecurityUser UserCodeNavigation { get; set; }

        int ISignatureStep.UserCode => UserId;
        /// <summary>
        /// The interface's Turn is a non-null byte, so a null Turn reads as 0. Because of this, a
        /// null stored Turn cannot round-trip through the interface.
        /// </summary>
        byte ISignatureStep.Turn { get => Turn.GetValueOrDefault(); set => Turn = value; }
    }
}
