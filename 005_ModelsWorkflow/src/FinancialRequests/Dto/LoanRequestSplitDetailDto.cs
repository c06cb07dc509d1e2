/*
 * One split part of a loan request: a percentage and a discount value, an installment flag with
 * optional maximum and actual counts, and an optional period and PYear.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.FinancialRequests.Dto
{
    public class LoanRequestSplitDetailDto
    {
        public int LoanRequestSplitDetailCode { get; set; }
        public long LoanRequestId { get; set; }
        public double LoanPercentage { get; set; }
        public int? CalculateNumber { get; set; }
        public bool IsInstallment { get; set; }
        public int? MaxInstallmentsCount { get; set; }
        public int? InstallmentsCount { get; set; }
        public int? Period { get; set; }
        public int? PYear { get; set; }
        public double DiscountValue { get; set; }
    }
}
