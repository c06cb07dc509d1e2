/*
 * Defines an approval track in WF_Track for one request type. It holds names, ordering and
 * skipping flags, email-after-track settings, and optional codes that narrow the track to a
 * vacation, time permission, general request type, letter authentication or location. Its steps
 * are WfTrackDetail rows, and requests and the track step tables point at it by TrackId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_Track")]
    public class WfTrack
    {
        [Key]
        public int TrackId { get; set; }
        public string TrackName { get; set; }
        public string TrackNameEn { get; set; }
        public bool IsOrdered { get; set; }
        public bool IsOverloadBudget { get; set; }
        public bool IgnoreDuplicateUser { get; set; }
        /// <summary>
        /// SendEmailAfterTrackToUserTypes and SendEmailAfterTrack are plain strings, so whatever
        /// format they hold is parsed by the code that reads them.
        /// </summary>
        public string SendEmailAfterTrackToUserTypes { get; set; }
        public bool SkippSendEmailAfterTrack { get; set; }
        public string SendEmailAfterTrack { get; set; }
        public int? EmailAfterTrackTemplateCode { get; set; }
        public int? EmailUserTypeAfterTrackTemplateCode { get; set; }
        public int? EmailUserTypeRefusedAfterTrackTemplateCode { get; set; }

        /// <summary>
        /// The list starts empty so details can be added to a new track before saving. With no
        /// ForeignKey attribute, the key on WfTrackDetail is matched by convention or
        /// configuration.
        /// </summary>
        public virtual ICollection<WfTrackDetail> WfTrackDetails { get; set; } = new List<WfTrackDetail>();
        public int RequestTypeId { get; set; }
        public byte? VacationCode { get; set; }
        public int? GeneralRequestTypeCode { get; set; }
        public byte? TimePermissionCode { get; set; }
        public int? LetterAuthenticationCode { get; set; }
        public bool IsDefault { get; set; }
        public bool IsBridge { get; set; }
        public bool IsSkippable { get; set; }
        public int MaxDaysCount { get; set; }
        public bool IsClosed { get; set; }
        public bool IsActive { get; set; }
        public byte? LocationCode { get; set; }
        public bool AllowSkipPenaltyReq { get; set; }
        public bool IsAppraisal { get; set; }
        public bool IsPromotion { get; set; }
    }
}
