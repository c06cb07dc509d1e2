/*
 * Flat row for a list of loan requests. It holds identifiers, loan type and category, the amount
 * and an optional installment count, approval bytes, status and pending-user names, and flags such
 * as HaveAnyApproval, Closed, TrackCanceledExist and IsEdit that arrive precomputed.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.FinancialRequests.Dto
{
    public class LoanRequestGridDto
    {
        public long LoanRequestId { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public int LoanTypeCode { get; set; }
        public string LoanTypeName { get; set; }
        public int LoanCategoryCode { get; set; }
        public double LoanAmount { get; set; }
        /// <summary>
        /// Nullable, so a row can carry no installment count.
        /// </summary>
        public int? NumberOfInstallments { get; set; }
        public string RequestReason { get; set; }
        public DateTime RequestDate { get; set; }
        public byte MainType { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte HRApproval { get; set; }
        public string RequestStatusName { get; set; }
        public bool HaveAnyApproval { get; set; }
        public bool Closed { get; set; }
        public string UserPendingName { get; set; }
        public bool TrackCanceledExist { get; set; }
        public bool IsEdit { get; set; }
        public int RecordAddBy { get; set; }
        public DateTime RecordAddDate { get; set; }
    }
}
