/*
 * Full loan request view. It holds the request's own values such as type, track, amount,
 * installments and approval bytes, display names resolved from related records, and three child
 * lists for split details, signatures and attached files. It has no behaviour, and the nullable
 * fields mark values an instance may lack.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.FinancialRequests.Dto
{
    public class LoanRequestDto
    {
        /// <summary>
        /// Nullable long, so an instance can carry no id at all.
        /// </summary>
        public long? LoanRequestId { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public string PositionName { get; set; }
        public string SectionName { get; set; }
        public string LocationName { get; set; }
        public string DepartmentName { get; set; }
        public string GeneralTypeName { get; set; }
        public string AddByName { get; set; }
        public string DepartmentApprovalName { get; set; }
        public bool HaveAnyApproval { get; set; }
        public int LoanTypeCode { get; set; }
        public string LoanTypeName { get; set; }
        public int TrackCode { get; set; }
        public string TrackName { get; set; }
        public bool TrackIsOrdered { get; set; }
        public DateTime RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        public int? NumberOfInstallments { get; set; }
        /// <summary>
        /// Numeric amount as a double; LoanArabicAmount and LoanEnglishAmount are separate text
        /// forms, and nothing here keeps them in step with it.
        /// </summary>
        public double LoanAmount { get; set; }
        public string LoanArabicAmount { get; set; }
        public string LoanEnglishAmount { get; set; }
        public int? LoanBandCode { get; set; }
        public string RequestReason { get; set; }
        public int? GuarantorCode { get; set; }
        public int? Period { get; set; }
        public int? PYear { get; set; }
        public byte MainType { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte HRApproval { get; set; }
        public string HRApprovalComment { get; set; }
        public bool? Closed { get; set; }
        public long? CancelRequestNumber { get; set; }
        public bool IsFromMobile { get; set; }
        public bool DisplayFromSig { get; set; }
        public double? TotalSalary { get; set; }
        public int RecordAddBy { get; set; }
        public DateTime RecordAddDate { get; set; }
        public string AddDateHijri { get; set; }
        public int? RecordLastChangeBy { get; set; }
        /// <summary>
        /// The three lists are not initialised, so they are null unless assigned; check for null
        /// before iterating.
        /// </summary>
        public List<LoanRequestSplitDetailDto> LoanRequestSplitDetails { get; set; }
        public List<LoanRequestSignatureDto> LoanRequestSignatures { get; set; }
        public List<RequestsFileDto> RequestsFiles { get; set; }
    }
}
