/*
 * Maps one new employees request row and links it to its track, its creating user, a request
 * status for the department approval byte, and its signature steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    /// <summary>
    /// A request for new employees: how many, for which location, section and position, and the
    /// employment status it has reached.
    /// </summary>
    [Table("WF_NewEmployeesRequests")]
    public class NewEmployeesRequest
    {
        [Key]
        public long NewEmployeesRequestCode { get; set; }
        /// <summary>
        /// LocationCode is a byte, while SectionCode and PositionCode are strings. PositionCode has
        /// the same type as Position's string key.
        /// </summary>
        public byte LocationCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
        public int EmployeesCount { get; set; }
        public string Comment { get; set; }
        public int TrackCode { get; set; }
        public DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public byte MainType { get; set; }
        public byte DepartmentApproval { get; set; }
        /// <summary>
        /// Canceled and CancelRequestNumber are separate columns, so the flag can be set while the
        /// number stays null.
        /// </summary>
        public bool Canceled { get; set; }
        public long? CancelRequestNumber { get; set; }
        /// <summary>
        /// Nullable, so a request may have no employment status yet. The history class keeps each
        /// status change as its own row, where the status is never null.
        /// </summary>
        public int? EmploymentStatusCode { get; set; }

        [ForeignKey(nameof(TrackCode))]
        public virtual WfTrack TrackCodeNavigation { get; set; }
        [ForeignKey(nameof(CreatedBy))]
        public virtual SecurityUser CreatedByNavigation { get; set; }
        /// <summary>
        /// DepartmentApproval is the key into WfRequestStatus, so its byte must match a status key
        /// for this navigation to load.
        /// </summary>
        [ForeignKey(nameof(DepartmentApproval))]
        public virtual WfRequestStatus DepartmentApprovalNavigation { get; set; }
        public virtual ICollection<NewEmployeesRequestSignature> NewEmployeesRequestSignatures { get; set; } = new List<NewEmployeesRequestSignature>();
    }
}
