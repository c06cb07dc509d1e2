/*
 * Records one signer's step on a new employees request, holding the same signature fields as the
 * casual request signature but keyed to the user by SecurityUserCode; the display fields come
 * first, then the keys, step, turn, approval and signing data.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewEmployeesRequestSignatureDto
    {
        public string UserName { get; set; }
        public string PositionName { get; set; }
        public string ImagePath { get; set; }
        public int RequestStatusId { get; set; }
        public string ApprovalName { get; set; }
        /// <summary>
        /// Objects for the signing user and the request status, sitting beside the SecurityUserCode
        /// and RequestStatusId values.
        /// </summary>
        public SecurityUserDto SecurityUserCodeNavigations { get; set; }
        public WfRequestStatusDto RequestStatusCodeNavigations { get; set; }
        public long NewEmployeesRequestSignatureCode { get; set; }
        public long NewEmployeesRequestCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        /// <summary>
        /// Nullable, so a step can exist without a signature date; the time and the Hijri date are
        /// kept as separate strings.
        /// </summary>
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }
    }
}
