/*
 * Describes a request for new employees: location byte, section and position codes, headcount,
 * comment, track, creation data, type and approval bytes, cancel state, an optional employment
 * status, and its signature rows.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewEmployeesRequestDto
    {
        /// <summary>
        /// A long key; signature rows and status history entries refer back to it through their own
        /// long NewEmployeesRequestCode.
        /// </summary>
        public long NewEmployeesRequestCode { get; set; }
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
        public bool Canceled { get; set; }
        public long? CancelRequestNumber { get; set; }
        public int? EmploymentStatusCode { get; set; }
        public List<NewEmployeesRequestSignatureDto> NewEmployeesRequestSignatures { get; set; }
    }
}
