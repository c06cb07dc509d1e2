/*
 * Carries a penalty request header: the employee, penalty date, main type, track code with its
 * nested WfTrackDto, department approval byte, and creator and modifier ids.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    public class PenaltyRequestDto
    {
        /// <summary>
        /// Nullable, so an instance can exist before it has an id.
        /// </summary>
        public int? PenaltyRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime PenaltyDate { get; set; }
        public byte MainType { get; set; }
        public int TrackCode { get; set; }
        public byte DepartmentApproval { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Nullable, unlike CreatedBy, so a request need not have a modifier.
        /// </summary>
        public int? ModifiedBy { get; set; }
        public WfTrackDto TrackCodeNavigation { get; set; }
    }
}
