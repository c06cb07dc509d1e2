/*
 * One row per track step in WF_EmployeeTrack. Each row ties a WfTrack (through TrackId) and a step
 * number to an optional user type, employee code and level code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_EmployeeTrack")]
    public class WfEmployeeTrack
    {
        [Key]
        public int EmployeeTrackCode { get; set; }
        public int TrackId { get; set; }
        [ForeignKey("TrackId")]
        public virtual WfTrack Track { get; set; }
        public int StepNumber { get; set; }
        public int? UserTypeCode { get; set; }
        public int? EmployeeCode { get; set; }
        public byte? LevelCode { get; set; }
    }
}
