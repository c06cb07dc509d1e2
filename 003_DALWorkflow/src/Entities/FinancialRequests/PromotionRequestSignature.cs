/*
 * Maps one signature step of a promotion request: the signer, the step number, an optional turn,
 * the approval status, and the signature's date, time and comments. It does not implement
 * ISignatureStep, and its Turn is already a nullable byte.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.FinancialRequests
{
    [Table("WF_PromotionRequestSignature")]
    public class PromotionRequestSignature
    {
        [Key]
        public long PromotionRequestSignatureCode { get; set; }
        public long PromotionRequestCode { get; set; }
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        /// <summary>
        /// Nullable, so a step may have no turn assigned.
        /// </summary>
        public byte? Turn { get; set; }
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }

        [ForeignKey(nameof(PromotionRequestCode))]
        public virtual PromotionRequest WfPromotionRequestCodeNavgation { get; set; }
        [ForeignKey(nameof(UserCode))]
        public virtual SecurityUser SecurityUserCodeNavgation { get; set; }
        /// <summary>
        /// Approved is both the step's status value and its key into WfRequestStatus.
        /// </summary>
        [ForeignKey(nameof(Approved))]
        public virtual WfRequestStatus WFRequestStatusCodeNavgation { get; set; }
    }
}
