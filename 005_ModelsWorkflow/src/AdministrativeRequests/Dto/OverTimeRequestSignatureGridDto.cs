/*
 * Holds one row of an overtime signature list. It shows request details next to the signer's own
 * approval, comment, step and flags, plus hour and cost totals for the row and for its section.
 * Every total is a plain property that the code building the list fills in; nothing here computes
 * one.
 */
using System;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    public class OverTimeRequestSignatureGridDto
    {
        /// <summary>
        /// Long here while the request id is int, as in OverTimeRequestSignatureDto.
        /// </summary>
        public long OverTimeRequestSignatureId { get; set; }
        public int OverTimeRequestId { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public byte DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public byte? HRApproval { get; set; }
        public DateTime RecordAddDate { get; set; }
        public DateTime RequestDate { get; set; }
        public DateTime? RequestDateTo { get; set; }
        public string RequestReason { get; set; }
        /// <summary>
        /// Not nullable here, unlike OverTimeRequestDto; copying a null from there needs a chosen
        /// value.
        /// </summary>
        public int OvertimeEffectCode { get; set; }
        public bool HaveAnyApproval { get; set; }
        /// <summary>
        /// An int here, while ResignationRequestSignatureGridDto uses a byte for the same name.
        /// </summary>
        public int SignatureApprove { get; set; }
        public string Comment { get; set; }
        public int? MinutesCount { get; set; }
        public string SectionCode { get; set; }
        public string SectionName { get; set; }
        /// <summary>
        /// TimeFrom, TimeTo and the three decimals that follow cannot be null here, though they are
        /// nullable in OverTimeRequestDto. An empty source value must become something like
        /// TimeSpan.Zero or 0.
        /// </summary>
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        public decimal MinutesCountAfterFactor { get; set; }
        public decimal Cost { get; set; }
        public decimal HoursCount { get; set; }
        public string OverTimeTypeName { get; set; }
        public byte MainType { get; set; }
        public string SignatureCommentInverse { get; set; }
        public int StepNumber { get; set; }
        public bool IsInverse { get; set; }
        /// <summary>
        /// Plain flags default to false when the list builder leaves them unset.
        /// </summary>
        public bool IsDuplicatedRequest { get; set; }
        /// <summary>
        /// Section totals repeat the same value on every row of a section; summing them over rows
        /// counts the section once per row.
        /// </summary>
        public decimal TotalHours { get; set; }
        public decimal TotalCost { get; set; }
        public decimal TotalSectionCost { get; set; }
        public decimal TotalSectionHours { get; set; }
    }
}
