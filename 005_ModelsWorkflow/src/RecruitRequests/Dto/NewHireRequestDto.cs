/*
 * Holds the full editable form of a new-hire request. It also carries one signer's approval
 * values, the onboarding state, and lists of attached files, conditions and keepings.
 * NewHireRequestPrepareSaveDto pairs it with lookups, and NewHireRequestSignaturePrepareSaveDto
 * pairs it with signatures.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewHireRequestDto
    {
        /// <summary>
        /// Nullable here, while NewHireRequestGridDto holds the same code as a plain int.
        /// </summary>
        public int? NewHireRequestCode { get; set; }
        public int? NewHireRequestSignatureCode { get; set; }
        public byte SignatureApprove { get; set; }
        public int? EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public DateTime? HiringDate { get; set; }
        public string Comment { get; set; }
        public int TrackCode { get; set; }
        public DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public byte MainType { get; set; }
        public byte DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string HRApprovalName { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }
        public bool HaveAnyApproval { get; set; }
        public SecurityUserDto CreatedByNavigation { get; set; }
        public byte? LocationCode { get; set; }
        public string PositionCode { get; set; }
        /// <summary>
        /// The flag, date and user are independent properties, so the date and user may be null
        /// even when the flag is true.
        /// </summary>
        public bool IsOnboarded { get; set; }
        public DateTime? OnboardingDate { get; set; }
        public int? OnboardedBy { get; set; }
        /// <summary>
        /// All three lists start null, not empty, until a caller assigns them.
        /// </summary>
        public List<NewHireRequestFilesDto> DocumentsFiles { get; set; }
        public List<NewHireRequestConditionDto> Conditions { get; set; }
        public List<KeepingDto> Keepings { get; set; }
    }
}
