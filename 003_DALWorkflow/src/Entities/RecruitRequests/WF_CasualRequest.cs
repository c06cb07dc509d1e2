/*
 * Maps a casual request to the WF_CasualRequest table: an event with a start date, an optional end
 * date, a location and an attendee count. It follows a WfTrack and is created by a SecurityUser.
 * Department and HR approval states both point at WfRequestStatus, and the request owns its
 * signature rows through the WF_CasualRequestSignature collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    [Table("WF_CasualRequest")]
    public class WF_CasualRequest
    {
        [Key]
        public int CasualRequestCode { get; set; }
        public DateTime EventDateFrom { get; set; }
        /// <summary>
        /// EventDateTo is nullable, so only EventDateFrom is required, and code reading the event
        /// range must handle a missing end.
        /// </summary>
        public DateTime? EventDateTo { get; set; }
        public string EventLocation { get; set; }
        public int AttendeesCount { get; set; }
        public string Comment { get; set; }
        public int TrackCode { get; set; }
        public DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public byte MainType { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte HRApproval { get; set; }
        public bool Canceled { get; set; }
        public int? CancelRequestNumber { get; set; }

        [ForeignKey(nameof(TrackCode))]
        public virtual WfTrack WF_Track { get; set; }
        [ForeignKey(nameof(CreatedBy))]
        public virtual SecurityUser CreatorUser { get; set; }
        [ForeignKey(nameof(DepartmentApproval))]
        public virtual WfRequestStatus DepartmentApprovalStatus { get; set; }
        [ForeignKey(nameof(HRApproval))]
        public virtual WfRequestStatus HRApprovalStatus { get; set; }
        /// <summary>
        /// The collection starts as an empty list, so signatures can be added to a new request
        /// without a null check.
        /// </summary>
        public virtual ICollection<WF_CasualRequestSignature> WF_CasualRequestSignature { get; set; } = new List<WF_CasualRequestSignature>();
    }
}
