/*
 * Entity for payment types in WF_FinancialPaymentType. It maps only its key and the payment
 * request details that use each type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.BasicData
{
    [Table("WF_FinancialPaymentType")]
    public class FinancialPaymentType
    {
        [Key]
        public int FinancialPaymentTypeCode { get; set; }
        /// <summary>
        /// Filled by details whose FinancialPaymentTypeCode matches this key.
        /// </summary>
        public virtual ICollection<FinancialRequests.FinancialPaymentHrRequestDetail> FinancialPaymentHrRequestDetails { get; set; } = new HashSet<FinancialRequests.FinancialPaymentHrRequestDetail>();
    }
}
