/*
 * Maps rows of WF_TrackMaxDays, each holding a minimum and maximum day count for a track.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_TrackMaxDays")]
    public class WfTrackMaxDay
    {
        [Key]
        public int TrackMaxDayCode { get; set; }
        public int TrackId { get; set; }
        public int MinDaysCount { get; set; }
        public int MaxDaysCount { get; set; }
        /// <summary>
        /// Null when the row names no second track.
        /// </summary>
        public int? ToTrackId { get; set; }
    }
}
