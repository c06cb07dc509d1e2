/*
 * Lookup entity for cost centers in WF_CostCenter, keyed by a string code, with the payment
 * request details charged to each center.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.BasicData
{
    [Table("WF_CostCenter")]
    public class CostCenter
    {
        [Key]
        public string CostCenterCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public virtual ICollection<FinancialRequests.FinancialPaymentHrRequestDetail> FinancialPaymentHrRequestDetails { get; set; } = new HashSet<FinancialRequests.FinancialPaymentHrRequestDetail>();
    }
}
