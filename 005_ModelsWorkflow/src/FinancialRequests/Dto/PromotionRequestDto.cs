/*
 * Promotion request record: the employee, an optional reason code, the track, creation and effect
 * dates, approval bytes, the creator, and the track again as a nested WfTrackDto.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.FinancialRequests.Dto
{
    public class PromotionRequestDto
    {
        public long? PromotionRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public int? PromotionReasonsCode { get; set; }
        public int TrackCode { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime EffectDate { get; set; }
        public byte MainType { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte HRApproval { get; set; }
        public int CreatedBy { get; set; }
        public WfTrackDto TrackCodeNavgation { get; set; }
    }
}
