/*
 * Joins a casual request's event data with one signature row: the signature code and approval
 * byte, approval names, the comment, type and approval bytes, step number and an inverse flag.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class CasualRequestSignatureGridDto
    {
        public int CasualRequestCode { get; set; }
        public long CasualRequestSignatureCode { get; set; }
        /// <summary>
        /// The approval byte of this signature row, held apart from the request's own
        /// DepartmentApproval below.
        /// </summary>
        public byte SignatureApprove { get; set; }
        public DateTime EventDateFrom { get; set; }
        public DateTime? EventDateTo { get; set; }
        public string EventLocation { get; set; }
        public int AttendeesCount { get; set; }
        public DateTime CreationDate { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string HRApprovalName { get; set; }
        public string SignatureComment { get; set; }
        public byte MainType { get; set; }
        public byte DepartmentApproval { get; set; }
        public int StepNumber { get; set; }
        public bool IsInverse { get; set; }
    }
}
