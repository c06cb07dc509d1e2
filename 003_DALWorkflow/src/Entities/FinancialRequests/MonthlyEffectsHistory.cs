/*
 * Records one history row against a master request: an amount, a closing number, PYEAR and Period,
 * a cost center, and who created it and when.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.FinancialRequests
{
    /// <summary>
    /// A change an approver made to a monthly effect request.
    /// </summary>
    [Table("WF_MonthlyEffectsHistory")]
    public class MonthlyEffectsHistory
    {
        [Key]
        public int MonthlyEffectsHistoryCode { get; set; }
        public int MasterRequestCode { get; set; }
        /// <summary>
        /// Amount and ClosingNumber are nullable, so a history row may hold neither. PYEAR and
        /// Period are always required.
        /// </summary>
        public decimal? Amount { get; set; }
        public int? ClosingNumber { get; set; }
        public int PYEAR { get; set; }
        public int Period { get; set; }
        public string CostCenter { get; set; }
        public DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
    }
}
