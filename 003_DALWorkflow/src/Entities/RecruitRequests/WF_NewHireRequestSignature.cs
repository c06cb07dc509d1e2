/*
 * Maps one approval signature on a new hire request to WF_NewHireRequestSignature. It links the
 * request, the signing SecurityUser and the WfRequestStatus chosen by Approved, and it is the
 * child side of WF_NewHireRequest.NewHireRequestSignatures.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    [Table("WF_NewHireRequestSignature")]
    public class WF_NewHireRequestSignature
    {
        [Key]
        public int NewHireRequestSignatureCode { get; set; }
        public int NewHireRequestCode { get; set; }
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        /// <summary>
        /// Turn is nullable here, unlike the byte Turn on the other signature entities, so code
        /// that compares turns must allow for null.
        /// </summary>
        public byte? Turn { get; set; }
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }

        [ForeignKey(nameof(NewHireRequestCode))]
        public virtual WF_NewHireRequest NewHireRequestCodeNavigation { get; set; }
        [ForeignKey(nameof(UserCode))]
        public virtual SecurityUser UserCodeNavigation { get; set; }
        [ForeignKey(nameof(Approved))]
        public virtual WfRequestStatus ApprovedNavigation { get; set; }
    }
}
