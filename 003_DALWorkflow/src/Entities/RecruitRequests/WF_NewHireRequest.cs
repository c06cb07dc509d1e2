/*
 * Maps a new hire request to WF_NewHireRequest: the person's names, an optional employee code and
 * hiring date, a position and location, and the track the request follows. Department and HR
 * approval are separate bytes, each a foreign key into WfRequestStatus. Onboarding is kept as a
 * flag, a date and a user. Signatures, files, conditions and WF_Keeping rows hang off the request
 * through NewHireRequestCode, and each collection starts empty so children can be added before
 * saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    [Table("WF_NewHireRequest")]
    public class WF_NewHireRequest
    {
        [Key]
        public int NewHireRequestCode { get; set; }
        /// <summary>
        /// EmployeeCode is nullable, so a request can be stored without an employee record.
        /// </summary>
        public int? EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public DateTime? HiringDate { get; set; }
        public string Comment { get; set; }
        public int TrackCode { get; set; }
        public DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public byte MainType { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte Hrapproval { get; set; }
        /// <summary>
        /// LocationCode is a nullable byte, the same type as WfTrack.LocationCode.
        /// </summary>
        public byte? LocationCode { get; set; }
        public string PositionCode { get; set; }
        public bool Canceled { get; set; }
        public int? CancelRequestNumber { get; set; }
        /// <summary>
        /// The entity does not tie OnboardingDate or OnboardedBy to IsOnboarded; any rule linking
        /// them lives in the code that sets these fields.
        /// </summary>
        public bool IsOnboarded { get; set; }
        public DateTime? OnboardingDate { get; set; }
        public int? OnboardedBy { get; set; }

        [ForeignKey(nameof(TrackCode))]
        public virtual WfTrack TrackCodeNavigation { get; set; }
        [ForeignKey(nameof(CreatedBy))]
        public virtual SecurityUser CreatedByNavigation { get; set; }
        [ForeignKey(nameof(DepartmentApproval))]
        public virtual WfRequestStatus DepartmentApprovalNavigation { get; set; }
        [ForeignKey(nameof(Hrapproval))]
        public virtual WfRequestStatus HrapprovalNavigation { get; set; }
        public virtual ICollection<WF_NewHireRequestSignature> NewHireRequestSignatures { get; set; } = new List<WF_NewHireRequestSignature>();
        /// <summary>
        /// On a collection, ForeignKey names the key property on the child type, so
        /// NewHireRequestFile, NewHireRequestCondition and WF_Keeping must each expose
        /// NewHireRequestCode.
        /// </summary>
        [ForeignKey("NewHireRequestCode")]
        public virtual ICollection<NewHireRequestFile> NewHireRequestFiles { get; set; } = new List<NewHireRequestFile>();
        [ForeignKey("NewHireRequestCode")]
        public virtual ICollection<NewHireRequestCondition> NewHireRequestConditions { get; set; } = new List<NewHireRequestCondition>();
        [ForeignKey("NewHireRequestCode")]
        public virtual ICollection<WF_Keeping> WF_Keepings { get; set; } = new List<WF_Keeping>();
    }
}
