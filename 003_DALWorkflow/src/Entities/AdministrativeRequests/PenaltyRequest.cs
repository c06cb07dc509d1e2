/*
 * Maps WF_PenaltyRequest, a penalty from PenaltiesList applied to an employee on a given date. It
 * holds day and value deductions, plus separate deduction fields for when the penalty is moved to
 * the next month. The request follows a department track, keeps department and HR status bytes,
 * and holds its signing steps in WFPenaltyRequestSignature.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    [Table("WF_PenaltyRequest")]
    public class PenaltyRequest
    {
        [Key]
        public int PenaltyRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime PenaltyDate { get; set; }
        public short PenaltyCode { get; set; }
        public byte MainType { get; set; }
        public int TrackCode { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte? HRApproval { get; set; }
        public int? PenaltyRepeat { get; set; }
        public decimal? DiscountByDay { get; set; }
        public decimal? DiscountByValue { get; set; }
        /// <summary>
        /// The NextMonth deduction fields sit beside this flag, but nothing in the entity requires
        /// them to be filled when it is set.
        /// </summary>
        public bool MovePenaltyToNextMonth { get; set; }
        public decimal? DiscountByDayNextMonth { get; set; }
        public decimal? DiscountByValueNextMonth { get; set; }
        public bool? Closed { get; set; }
        /// <summary>
        /// Audit data here is stored as flat columns rather than as a CreateModify value.
        /// </summary>
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        [ForeignKey("EmployeeCode")]
        public virtual Employee EmployeesCodeNavigation { get; set; }
        [ForeignKey("PenaltyCode")]
        public virtual BasicData.PenaltiesList PenaltiesListNavigation { get; set; }
        [ForeignKey("TrackCode")]
        public virtual WfTrack TrackCodeNavigation { get; set; }
        /// <summary>
        /// Only DepartmentApproval has a status navigation; HRApproval stays a plain nullable byte.
        /// </summary>
        [ForeignKey("DepartmentApproval")]
        public virtual WfRequestStatus DepartmentApprovalStatusNavigation { get; set; }
        /// <summary>
        /// The collection starts as an empty list, so steps can be added before the request is
        /// saved.
        /// </summary>
        public virtual ICollection<PenaltyRequestSignature> WFPenaltyRequestSignature { get; set; } = new List<PenaltyRequestSignature>();
    }
}
