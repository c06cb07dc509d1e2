/*
 * Holds the grid columns for a new employees request: location byte, section and position codes,
 * headcount, creation date, type and approval bytes with the approval name, a cancel flag and an
 * optional employment status.
 */
using System;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewEmployeeRequestGridDto
    {
        public long NewEmployeesRequestCode { get; set; }
        public byte LocationCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
        public int EmployeesCount { get; set; }
        public DateTime CreationDate { get; set; }
        public byte MainType { get; set; }
        public byte DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public bool Canceled { get; set; }
        public int? EmploymentStatusCode { get; set; }
    }
}
