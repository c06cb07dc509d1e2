/*
 * One signer's step on a new-hire request: the signer, the step number and turn, the approval
 * value, the signing time and the comments.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewHireRequestSignatureDto
    {
        public int? NewHireRequestSignatureCode { get; set; }
        public int NewHireRequestCode { get; set; }
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        /// <summary>
        /// Nullable byte here but a plain byte on WfMasterRequestsSignatureDto, so copying from
        /// here to there needs a null check.
        /// </summary>
        public byte? Turn { get; set; }
        public byte Approved { get; set; }
        /// <summary>
        /// The date, the time text and the Hijri text are separate members, and none is derived
        /// from another here.
        /// </summary>
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }
        public string UserName { get; set; }
        public string ApprovalName { get; set; }
        public int RequestStatusId { get; set; }
        public string PositionName { get; set; }
        public string ImagePath { get; set; }
    }
}
