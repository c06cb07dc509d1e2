/*
 * Maps rows of WF_TrackDetails, where each row is one numbered step of a workflow track and links
 * to its WfTrack through TrackId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_TrackDetails")]
    public class WfTrackDetail
    {
        [Key]
        public int TrackDetailId { get; set; }
        public int TrackId { get; set; }
        public int StepNumber { get; set; }
        public int UserTypeId { get; set; }
        /// <summary>
        /// Nullable, so a step row can carry a user type without naming a single user.
        /// </summary>
        public int? UserId { get; set; }
        public bool Skippable { get; set; }
        public bool IsRecommandOnly { get; set; }

        [ForeignKey(nameof(TrackId))]
        public virtual WfTrack Track { get; set; }
    }
}
