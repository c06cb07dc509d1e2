/*
 * Holds the rule settings of a loan type. These cover months since hiring for the employee and the
 * guarantor, guarantor flags, monthly and annual limits, instalment count bounds, percentage caps
 * and repeat limits. Each row points to its type by LoanTypeCode, which matches LoanType's key
 * name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.FinancialRequests
{
    [Table("WF_LoanTypeDetials")]
    public class LoanTypeDetials
    {
        [Key]
        public int LoanTypeDetialsCode { get; set; }
        public int LoanTypeCode { get; set; }
        public bool CanEditLoanDate { get; set; }
        public bool GuarantorApprovalRequired { get; set; }
        public int? HiringFromMonthCount { get; set; }
        public int? HiringGuarantorFromMonthCount { get; set; }
        public byte? LoanDependOnCode { get; set; }
        /// <summary>
        /// A single string column, so any list of salary items has to be packed into and read from
        /// this text.
        /// </summary>
        public string SalaryItems { get; set; }
        public bool DependActualWorkingDays { get; set; }
        public int? LoanMonthlyStartingFrom { get; set; }
        public int? LoanMonthlyEndingAt { get; set; }
        public int? LoanMonthlyNumberPerMonth { get; set; }
        public int? MaxLoanMonthlyNumberPerYear { get; set; }
        /// <summary>
        /// Both instalment bounds are nullable, and nothing in this class checks that the minimum
        /// stays at or below the maximum.
        /// </summary>
        public int? MaxNumberForInstallmentsCount { get; set; }
        public int? MinumNumberForInstallmentsCount { get; set; }
        /// <summary>
        /// Stored as a double, unlike the int MaximumLoanpercent, so only this percentage can hold
        /// a fraction such as 12.5.
        /// </summary>
        public double? LoanMonthlyPercentageFromSalary { get; set; }
        public int? LoanAnnualNumberPerYear { get; set; }
        public int? LoanAnnuaNumberInstallments { get; set; }
        public int? LoansAnnuaMaximumExceedSalary { get; set; }
        public double? LoansAnnuaMaximumExceedAmount { get; set; }
        public bool HasGuarantor { get; set; }
        public int? MaximumLoanpercent { get; set; }
        public int? LoanPercentFromSalaryTypeCode { get; set; }
        public int? GuaranteeEmployeeCountYear { get; set; }
        public bool NoLoanDuringGuaranteeEmployee { get; set; }
        public int? RepeatLoan { get; set; }
        public int? RepeatNumber { get; set; }
        public bool LoanInstallmentsExceedEmployeeContractEnd { get; set; }
        public bool DisplayMonthToStartLoanDeduct { get; set; }
    }
}
