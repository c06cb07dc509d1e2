/*
 * Maps one loan request row: the employee asking, the loan type, the amount and instalment data,
 * the approval state bytes and the audit columns. Its navigations reach the employee, the loan
 * type, a request status chosen by the DepartmentApproval value, and the creating user. The two
 * collections hold the request's signature steps and its split lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.FinancialRequests
{
    [Table("WF_LoanRequest")]
    public class LoanRequest
    {
        [Key]
        public long LoanRequestId { get; set; }
        public int EmployeeId { get; set; }
        public int LoanTypeCode { get; set; }
        public int TrackCode { get; set; }
        public DateTime RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        /// <summary>
        /// Nullable, so a request may carry no instalment count, while LoanAmount is always set.
        /// </summary>
        public int? NumberOfInstallments { get; set; }
        public double LoanAmount { get; set; }
        /// <summary>
        /// Text forms of the amount kept beside LoanAmount. Changing LoanAmount leaves these as
        /// they were unless they are updated too.
        /// </summary>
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
        public int RecordAddBy { get; set; }
        public DateTime RecordAddDate { get; set; }
        public string AddDateHijri { get; set; }
        public int? RecordLastChangeBy { get; set; }

        [ForeignKey(nameof(EmployeeId))]
        public virtual Employee EmployeeCodeNavigation { get; set; }
        [ForeignKey(nameof(LoanTypeCode))]
        public virtual LoanType LoanTypeCodeNavigation { get; set; }
        /// <summary>
        /// DepartmentApproval also serves as the key into WfRequestStatus, so its byte must match a
        /// status key for this navigation to load.
        /// </summary>
        [ForeignKey(nameof(DepartmentApproval))]
        public virtual WfRequestStatus WfRequestStatus { get; set; }
        [ForeignKey(nameof(RecordAddBy))]
        public virtual SecurityUser CreatedByNavigation { get; set; }
        /// <summary>
        /// Both collections start empty, so lines can be added to a new request before it is saved.
        /// Split lines link back only through their LoanRequestId column, which matches this
        /// class's key name.
        /// </summary>
        public virtual ICollection<LoanRequestSignature> LoanRequestSignatures { get; set; } = new List<LoanRequestSignature>();
        public virtual ICollection<LoanRequestSplitDetail> LoanRequestSplitDetails { get; set; } = new List<LoanRequestSplitDetail>();
    }
}
