/*
 * Has the same shape as WfEmployeeTrack, without LevelCode. Each row in WF_OtherEmployeeTrack ties
 * a WfTrack (through TrackId) and a step number to an optional user type or employee code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_OtherEmployeeTrack")]
    public class WfOtherEmployeeTrack
    {
        [Key]
        public int OtherEmployeeTrackCode { get; set; }
        public int TrackId { get; set; }
        [ForeignKey("TrackId")]
        public virtual WfTrack Track { get; set; }
        public int StepNumber { get; set; }
        public int? UserTypeCode { get; set; }
        public int? EmployeeCode { get; set; }
    }
}
