/*
 * Entity for one line of an HR payment request, holding invoice data, notes, a cost center, a
 * payment type and the parent request. It is linked to CostCenter by a string code, to
 * FinancialPaymentType by an integer code, and to its parent by MasterRequestCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.FinancialRequests
{
    public class FinancialPaymentHrRequestDetail
    {
        [Key]
        public int FinancialPaymentHrRequestDetailCode { get; set; }
        /// <summary>
        /// Nullable, so a line may omit its invoice date.
        /// </summary>
        public DateTime? InvoiceDate { get; set; }
        public string InvoiceNumber { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Text, matching CostCenter's string key.
        /// </summary>
        public string CostCenterCode { get; set; }
        public virtual BasicData.CostCenter CostCenterCodeNavigation { get; set; }
        public int FinancialPaymentTypeCode { get; set; }
        public virtual BasicData.FinancialPaymentType FinancialPaymentTypeCodeNavigation { get; set; }
        /// <summary>
        /// Many lines can share one MasterRequestCode. They are the parent's
        /// FinancialPaymentHrRequestDetails.
        /// </summary>
        public int MasterRequestCode { get; set; }
        public virtual FinancialPaymentHrRequest FinancialPaymentHrRequestNavigation { get; set; }
    }
}
