/*
 * A table row with its own key and two foreign keys: MasterRequestCode groups lines under one
 * master request, and MonthlyEffectTypeCode points each line at the effect type whose
 * MaximumPerMonth is defined there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    /// <summary>
    /// One line of a time sheet request: an amount of a monthly effect type.
    /// </summary>
    [Table("WF_TimeSheetRequestDetail")]
    public class TimeSheetRequestDetail
    {
        [Key]
        public int TimeSheetRequestDetailCode { get; set; }
        /// <summary>
        /// Not the key here, so one master request can own many detail lines.
        /// </summary>
        public int MasterRequestCode { get; set; }
        public int MonthlyEffectTypeCode { get; set; }
        public decimal? Amount { get; set; }
        [ForeignKey(nameof(MonthlyEffectTypeCode))]
        public virtual BasicData.MonthlyEffectType MonthlyEffectTypeNavigation { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
