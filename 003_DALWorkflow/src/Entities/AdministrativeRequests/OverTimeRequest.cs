/*
 * Maps WF_OverTimeRequest, an employee's overtime claim with its dates, times, counted minutes and
 * hours, and cost. The claim follows a department track (TrackCode) and may also have a
 * final-approval track. Status bytes are kept on the request itself, and each signer's step is
 * held in one of the two signature collections below.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    [Table("WF_OverTimeRequest")]
    public class OverTimeRequest
    {
        [Key]
        public int OverTimeRequestId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime RequestDate { get; set; }
        /// <summary>
        /// The end date and the time range are nullable, so a claim can leave them unset.
        /// </summary>
        public DateTime? RequestDateTo { get; set; }
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        public int? MinutesCount { get; set; }
        public decimal? HoursCount { get; set; }
        public decimal? MinutesCountAfterFactor { get; set; }
        public decimal? Cost { get; set; }
        public string RequestReason { get; set; }
        public int? OvertimeTypeCode { get; set; }
        public int? OvertimeEffectCode { get; set; }
        public byte MainType { get; set; }
        public int TrackCode { get; set; }
        public int? FinalApprovalTrackCode { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte? HRApproval { get; set; }
        public byte FinalApproval { get; set; }
        public int RecordAddBy { get; set; }
        public DateTime RecordAddDate { get; set; }

        [ForeignKey("EmployeeId")]
        public virtual Employee EmployeeCodeNavigation { get; set; }
        [ForeignKey("TrackCode")]
        public virtual WfTrack TrackCodeNavigation { get; set; }
        /// <summary>
        /// Only DepartmentApproval has a status navigation; HRApproval and FinalApproval stay plain
        /// bytes.
        /// </summary>
        [ForeignKey("DepartmentApproval")]
        public virtual WfRequestStatus WfRequestStatus { get; set; }
        [ForeignKey("OvertimeTypeCode")]
        public virtual BasicData.OverTimeType OvertimeTypeCodeNavigation { get; set; }
        /// <summary>
        /// Both collections start as empty lists, so steps can be added to a new request without a
        /// null check.
        /// </summary>
        public virtual ICollection<OverTimeRequestSignature> WfOverTimeRequestSignatures { get; set; } = new List<OverTimeRequestSignature>();
        public virtual ICollection<OverTimeRequestFinalSignature> OverTimeRequestFinalSignatures { get; set; } = new List<OverTimeRequestFinalSignature>();
    }
}
