/*
 * Entity for a fingerprint request and its links to the employee, the fingerprint type, the
 * workflow track and the department's decision. It also holds the signature steps taken along the
 * track, plus position-task and area-unit rows. The constructor fills every collection, so code
 * can add children before the request is saved. Location is held as three optional codes (area,
 * project, check-point log), each of which may be null on its own. The table name comes from the
 * context's mapping, since there is no Table attribute.
 */
using DAL.Workflow.Entities.BasicData;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    /// <summary>
    /// An employee's request to record a missing (external) fingerprint, optionally in a project
    /// area.
    /// </summary>
    public class FingerPrintRequest
    {
        /// <summary>
        /// Sets every collection to an empty HashSet, so loading, adding and counting never meet a
        /// null collection on a new object.
        /// </summary>
        public FingerPrintRequest()
        {
            FingerPrintRequestSignature = new HashSet<FingerPrintRequestSignature>();
            FingerPrintRequestPositionTasks = new HashSet<FingerPrintRequestPositionTask>();
            FingerPrintRequestAreaUnits = new HashSet<FingerPrintRequestAreaUnit>();
        }

        [Key]
        public long FingerPrintRequestId { get; set; }
        public int EmployeeId { get; set; }
        public byte MainType { get; set; }
        public int FingerPrintTypeCode { get; set; }
        /// <summary>
        /// The date and time of day are stored as separate columns.
        /// </summary>
        public DateTime RequestDate { get; set; }
        public TimeSpan RequestTime { get; set; }
        /// <summary>
        /// Nullable, so it is null whenever the request records no out time.
        /// </summary>
        public TimeSpan? OutFingerPrintTime { get; set; }
        public byte? Direction { get; set; }
        public string Notes { get; set; }
        public int? FingerAreaCode { get; set; }
        public int? FingerAreaProjectsCode { get; set; }
        public int? FingerAreaCheckPointLogCode { get; set; }
        public int TrackCode { get; set; }
        /// <summary>
        /// The request's overall status: a byte foreign key into WfRequestStatus, apart from each
        /// step's own Approved value.
        /// </summary>
        public byte DepartmentApproval { get; set; }
        public int RecordAddBy { get; set; }
        /// <summary>
        /// Creator and creation time of the row, kept apart from the request date.
        /// </summary>
        public DateTime RecordAddDate { get; set; }

        [ForeignKey(nameof(EmployeeId))]
        public virtual Employee EmployeeCodeNavigation { get; set; }
        [ForeignKey(nameof(FingerPrintTypeCode))]
        public virtual FingerPrintType FingerPrintTypeCodeNavigation { get; set; }
        /// <summary>
        /// TrackCode picks the WfTrack whose steps the signature rows follow.
        /// </summary>
        [ForeignKey(nameof(TrackCode))]
        public virtual WfTrack TrackCodeNavigation { get; set; }
        [ForeignKey(nameof(DepartmentApproval))]
        public virtual WfRequestStatus WfRequestStatus { get; set; }
        /// <summary>
        /// InverseProperty pairs this collection with
        /// FingerPrintRequestSignature.FingerPrintRequestCodeNavigation, so EF builds one
        /// relationship instead of two.
        /// </summary>
        [InverseProperty(nameof(AttendanceRequests.FingerPrintRequestSignature.FingerPrintRequestCodeNavigation))]
        public virtual ICollection<FingerPrintRequestSignature> FingerPrintRequestSignature { get; set; }
        public virtual ICollection<FingerPrintRequestPositionTask> FingerPrintRequestPositionTasks { get; set; }
        public virtual ICollection<FingerPrintRequestAreaUnit> FingerPrintRequestAreaUnits { get; set; }
    }
}
