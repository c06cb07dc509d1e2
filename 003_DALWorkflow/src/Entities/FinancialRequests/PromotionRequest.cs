/*
 * Maps one promotion request: the employee, an optional reason, the track, the creation and effect
 * dates, and two approval bytes. Its navigations load the employee, the reason, the track and one
 * request status for each approval byte. The collection holds the request's signature steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.FinancialRequests
{
    [Table("WF_PromotionRequest")]
    public class PromotionRequest
    {
        [Key]
        public long PromotionRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        /// <summary>
        /// Nullable, so a request may have no reason, and the reason navigation then stays null.
        /// </summary>
        public int? PromotionReasonsCode { get; set; }
        public int TrackCode { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime EffectDate { get; set; }
        public byte MainType { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte HRApproval { get; set; }
        public int CreatedBy { get; set; }

        [ForeignKey(nameof(EmployeeCode))]
        public virtual Employee EmployeesCodeNavgation { get; set; }
        [ForeignKey(nameof(PromotionReasonsCode))]
        public virtual PromotionReason PromotionReasonsCodeNagation { get; set; }
        /// <summary>
        /// DepartmentApproval and HRApproval each key into WfRequestStatus on their own. Both bytes
        /// must match status keys for their navigations to load.
        /// </summary>
        [ForeignKey(nameof(DepartmentApproval))]
        public virtual WfRequestStatus DepartmentApprovalStatusCodeNavgation { get; set; }
        [ForeignKey(nameof(HRApproval))]
        public virtual WfRequestStatus HRApprovalStatusCodeNavgation { get; set; }
        [ForeignKey(nameof(TrackCode))]
        public virtual WfTrack TrackCodeNavgation { get; set; }
        /// <summary>
        /// Starts empty, so signature steps can be attached before the request is saved.
        /// </summary>
        public virtual ICollection<PromotionRequestSignature> PromotionRequestSignatureNavigation { get; set; } = new List<PromotionRequestSignature>();
    }
}
