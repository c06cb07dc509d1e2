/*
 * Entity for an HR payment request, keyed by its master request code. It carries a hierarchy code
 * and a list of detail lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.FinancialRequests
{
    public class FinancialPaymentHrRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public string HirarchyCode { get; set; }
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
        /// <summary>
        /// Starts empty. Each detail refers back here through its MasterRequestCode.
        /// </summary>
        public virtual ICollection<FinancialPaymentHrRequestDetail> FinancialPaymentHrRequestDetails { get; set; } = new HashSet<FinancialPaymentHrRequestDetail>();
    }
}
