using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.FinancialRequests
{
    /// <summary>
    /// The details of a monthly effect request: amount, closing number and payroll year and period.
    /// </summary>
    [Table("WF_MonthlyEffectsRequest")]
    public class MonthlyEffectsRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public decimal? Amount { get; set; }
        public int? ClosingNumber { get; set; }
        public int PYEAR { get; set; }
        public int Period { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
