/*
 * Defines one portion of a split loan type: its share of the loan, an optional calculate number,
 * and whether it may be paid in instalments, up to an optional maximum count.
 * LoanRequestSplitDetail repeats these columns and adds per-request counts and period.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.FinancialRequests
{
    [Table("WF_LoanTypeSplit")]
    public class LoanTypeSplit
    {
        [Key]
        public int LoanTypeSplitCode { get; set; }
        public int LoanTypeCode { get; set; }
        public double LoanPercentage { get; set; }
        public int? CalculateNumber { get; set; }
        public bool IsInstallment { get; set; }
        public int? MaxInstallmentsCount { get; set; }
    }
}
