/*
 * Entity Framework entity for one vacation request row, linked to its employee and owning the
 * signature steps that carry it along its track. It has no Table attribute, so its table name
 * comes from the context's mapping. Signature rows point back here through their
 * VacationRequestCode column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    /// <summary>
    /// An employee's vacation request, from FromDate to ToDate inclusive.
    /// </summary>
    public class CombinedVacationRequest
    {
        [Key]
        public long CombinedVacationRequestId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int DepartmentApproval { get; set; }
        public int TrackCode { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// EmployeeId holds the value of Employee.EmployeeCode, which is that entity's key.
        /// </summary>
        [ForeignKey(nameof(EmployeeId))]
        public virtual Employee EmployeeCodeNavigation { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new request can take signature steps without a null check
        /// before it is saved.
        /// </summary>
        public virtual ICollection<CombinedVacationRequestSignature> CombinedVacationRequestSignatures { get; set; } = new List<CombinedVacationRequestSignature>();
    }
}
