/*
 * Maps one approval signature on a casual request to WF_CasualRequestSignature. It records which
 * user signs at which step and turn, the approval state, and the signature date, time and
 * comments. It is the child side of WF_CasualRequest.WF_CasualRequestSignature, joined through
 * CasualRequestCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    [Table("WF_CasualRequestSignature")]
    public class WF_CasualRequestSignature
    {
        [Key]
        public long CasualRequestSignatureCode { get; set; }
        public int CasualRequestCode { get; set; }
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        /// <summary>
        /// Approved is a byte to match WfRequestStatus.RequestStatusId, the key it references.
        /// </summary>
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }

        [ForeignKey(nameof(CasualRequestCode))]
        public virtual WF_CasualRequest WF_CasualRequest { get; set; }
        [ForeignKey(nameof(UserCode))]
        public virtual SecurityUser SecurityUser { get; set; }
        [ForeignKey(nameof(Approved))]
        public virtual WfRequestStatus WF_RequestStatus { get; set; }
    }
}
