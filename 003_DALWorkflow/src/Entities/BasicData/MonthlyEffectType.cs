using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.BasicData
{
    /// <summary>
    /// A monthly effect type; MaximumPerMonth caps its amount per month for the related request
    /// type.
    /// </summary>
    [Table("WF_MonthlyEffectType")]
    public class MonthlyEffectType
    {
        [Key]
        public int MonthlyEffectTypeCode { get; set; }
        public decimal? MaximumPerMonth { get; set; }
        public int? RelatedRequestId { get; set; }
    }
}
