/*
 * Lookup row for a promotion reason with names in two languages. PromotionRequest refers to it
 * through an optional PromotionReasonsCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.FinancialRequests
{
    [Table("WF_PromotionReason")]
    public class PromotionReason
    {
        [Key]
        public int PromotionReasonsCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
