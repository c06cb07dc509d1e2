/*
 * Entity for a request to take a compensation day, with its employee and the signature steps of
 * its track. It has no Table attribute, so the context's mapping decides its table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    /// <summary>
    /// An employee's request for a compensation day for a day worked (CompensationDate).
    /// </summary>
    public class CompensationDayOfRequest
    {
        [Key]
        public long CompensationDayOfRequestId { get; set; }
        /// <summary>
        /// Holds an Employee.EmployeeCode value.
        /// </summary>
        public int EmployeeId { get; set; }
        public DateTime CompensationDate { get; set; }
        public int DepartmentApproval { get; set; }
        public int TrackCode { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }

        [ForeignKey(nameof(EmployeeId))]
        public virtual Employee EmployeeCodeNavigation { get; set; }
        /// <summary>
        /// Starts empty so signatures can be added at once. Only
        /// CompensationRequestForADayOfRestSignature rows are gathered here, not the
        /// final-signature rows.
        /// </summary>
        public virtual ICollection<CompensationRequestForADayOfRestSignature> CompensationRequestForADayOfRestSignatures { get; set; } = new List<CompensationRequestForADayOfRestSignature>();
    }
}
