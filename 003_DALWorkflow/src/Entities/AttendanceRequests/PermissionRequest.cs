/*
 * Entity for a time permission or mission request, with its employee, permission type and kind,
 * workflow track, and two separate decisions. DepartmentApproval and HRApproval both point into
 * WfRequestStatus, so each has its own navigation, and the request carries both the department and
 * HR outcomes. HREmailIsSent records whether the HR email step has run for this request. The
 * signature steps sit in the collection the constructor creates, paired with
 * PermissionRequestSignature.PermissionRequestCodeNavigation.
 */
using DAL.Workflow.Entities.BasicData;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    /// <summary>
    /// An employee's request for a time permission (MainType 0) or a mission (MainType 1).
    /// </summary>
    public class PermissionRequest
    {
        public PermissionRequest()
        {
            // Ensures the collection is never null on a new request.
            PermissionRequestSignatures = new HashSet<PermissionRequestSignature>();
        }

        [Key]
        public long PermissionRequestId { get; set; }
        public int EmployeeId { get; set; }
        public byte MainType { get; set; }
        public int TimePermissionCode { get; set; }
        /// <summary>
        /// Optional, so a request may have no kind, and then TimePermissionsKindNavigation stays
        /// null.
        /// </summary>
        public int? TimePermissionsKind { get; set; }
        public DateTime PermissionsDate { get; set; }
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        /// <summary>
        /// Stored as given. Nothing here derives it from TimeFrom and TimeTo, so whoever writes the
        /// row must keep the three consistent (09:00 to 10:30 gives 90).
        /// </summary>
        public int TotalMinutes { get; set; }
        public string Reason { get; set; }
        /// <summary>
        /// Optional codes, left null when a request does not use them.
        /// </summary>
        public int? MissionPlaceCode { get; set; }
        public int? Period { get; set; }
        public int? PYear { get; set; }
        public int TrackCode { get; set; }
        /// <summary>
        /// DepartmentApproval and HRApproval both hold WfRequestStatus codes for separate
        /// decisions, and each gets its own navigation below.
        /// </summary>
        public byte DepartmentApproval { get; set; }
        public byte HRApproval { get; set; }
        public bool HREmailIsSent { get; set; }
        public int AddBy { get; set; }
        public DateTime AddDate { get; set; }

        [ForeignKey(nameof(EmployeeId))]
        public virtual Employee EmployeeCodeNavigation { get; set; }
        [ForeignKey(nameof(TimePermissionCode))]
        public virtual TimePermissionsType TimePermissionTypeCodeNavigation { get; set; }
        [ForeignKey(nameof(TimePermissionsKind))]
        public virtual TimePermissionsKind TimePermissionsKindNavigation { get; set; }
        [ForeignKey(nameof(TrackCode))]
        public virtual WfTrack TrackCodeNavigation { get; set; }
        [ForeignKey(nameof(DepartmentApproval))]
        public virtual WfRequestStatus WfRequestStatus { get; set; }
        [ForeignKey(nameof(HRApproval))]
        public virtual WfRequestStatus HRApprovalStatus { get; set; }
        /// <summary>
        /// InverseProperty names the matching navigation on the signature, so EF maps one
        /// relationship.
        /// </summary>
        [InverseProperty(nameof(PermissionRequestSignature.PermissionRequestCodeNavigation))]
        public virtual ICollection<PermissionRequestSignature> PermissionRequestSignatures { get; set; }
    }
}
