/*
 * Maps WF_PenaltyRequestSignatures, one row per signer step on a penalty request. Each row serves
 * as an ISignatureStep and carries its status, date, time and comments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    [Table("WF_PenaltyRequestSignatures")]
    public class PenaltyRequestSignature : ISignatureStep
    {
        [Key]
        public int PenaltyRequestSignatureCode { get; set; }
        public int PenaltyRequestCode { get; set; }
        /// <summary>
        /// Because UserCode is a public int property, it implements ISignatureStep.UserCode
        /// directly, with no explicit mapping.
        /// </summary>
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }

        /// <summary>
        /// InverseProperty binds this link to PenaltyRequest.WFPenaltyRequestSignature, the
        /// request's collection of steps.
        /// </summary>
        [ForeignKey("PenaltyRequestCode")]
        [InverseProperty("WFPenaltyRequestSignature")]
        public virtual PenaltyRequest WFPenaltyRequestNavigation { get; set; }
        [ForeignKey("Approved")]
        public virtual WfRequestStatus WFRequestStatusNavigation { get; set; }
        [ForeignKey("UserCode")]
        public virtual SecurityUser SecurityUserNavigation { get; set; }
    }
}
