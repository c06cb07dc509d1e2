/*
 * Entity for a change day off request, linking the employee, the workflow track and the
 * department's decision to the request row. Its signature steps are held in a collection that the
 * constructor creates and that InverseProperty ties to
 * WF_ChangeDayoffRequestSignature.WF_ChangeDayoffRequest. Navigations here are named after the
 * tables they reach (Employees, WF_Track, WF_RequestStatus) rather than their key columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    /// <summary>
    /// An employee's request to change a day off, signed along its track.
    /// </summary>
    public class WF_ChangeDayoffRequest
    {
        public WF_ChangeDayoffRequest()
        {
            // Creates the collection up front so signatures can be added to a new request without
            // a null check.
            ChangeDayoffRequestSignatureCodeNavigation = new HashSet<WF_ChangeDayoffRequestSignature>();
        }

        [Key]
        public long ChangeDayoffRequestId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime RequestDate { get; set; }
        public byte MainType { get; set; }
        public string Notes { get; set; }
        public int TrackCode { get; set; }
        /// <summary>
        /// A byte foreign key into WfRequestStatus for the request's overall decision.
        /// </summary>
        public byte DepartmentApproval { get; set; }
        public int RecordAddBy { get; set; }
        public DateTime RecordAddDate { get; set; }

        [ForeignKey(nameof(EmployeeId))]
        public virtual Employee Employees { get; set; }
        [ForeignKey(nameof(TrackCode))]
        public virtual WfTrack WF_Track { get; set; }
        [ForeignKey(nameof(DepartmentApproval))]
        public virtual WfRequestStatus WF_RequestStatus { get; set; }
        /// <summary>
        /// Pairs with the signature's WF_ChangeDayoffRequest navigation. Despite its name, this
        /// property holds the signature rows.
        /// </summary>
        [InverseProperty(nameof(WF_ChangeDayoffRequestSignature.WF_ChangeDayoffRequest))]
        public virtual ICollection<WF_ChangeDayoffRequestSignature> ChangeDayoffRequestSignatureCodeNavigation { get; set; }
    }
}
