/*
 * Holds one portion of a split loan request: its percentage of the loan, whether it is repaid in
 * instalments and how many, and the Period and PYear it applies to. It joins its request only
 * through LoanRequestId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.FinancialRequests
{
    [Table("WF_LoanRequestSplitDetail")]
    public class LoanRequestSplitDetail
    {
        [Key]
        public int LoanRequestSplitDetailCode { get; set; }
        public long LoanRequestId { get; set; }
        public double LoanPercentage { get; set; }
        public int? CalculateNumber { get; set; }
        public bool IsInstallment { get; set; }
        public int? MaxInstallmentsCount { get; set; }
        public int? InstallmentsCount { get; set; }
        public int? Period { get; set; }
        public int? PYear { get; set; }
    }
}
