/*
 * Carries a resignation request header: the employee, resignation date, main type, department
 * approval, creator, and a required track with an optional disclaimer track.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    public class ResignationRequestDto
    {
        /// <summary>
        /// Nullable, so an instance can exist before it has an id.
        /// </summary>
        public int? ResignationRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime ResignationDate { get; set; }
        public byte MainType { get; set; }
        public int TrackCode { get; set; }
        /// <summary>
        /// Optional second track beside the required TrackCode.
        /// </summary>
        public int? DisclaimerTrackCode { get; set; }
        public byte DepartmentApproval { get; set; }
        public int CreatedBy { get; set; }
        public WfTrackDto TrackCodeNavigation { get; set; }
    }
}
