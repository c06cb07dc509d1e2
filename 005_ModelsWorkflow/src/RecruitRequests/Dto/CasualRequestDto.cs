/*
 * Describes a casual event request: a start date and optional end date, location, attendee count
 * and comment, its track and creator, type and approval bytes, and the attached workflow track and
 * creator user objects.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class CasualRequestDto
    {
        public int? CasualRequestCode { get; set; }
        public DateTime EventDateFrom { get; set; }
        /// <summary>
        /// Nullable, so an event can be recorded with only a start date.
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
        public WfTrackDto WF_Track { get; set; }
        public SecurityUserDto CreatorUser { get; set; }
    }
}
