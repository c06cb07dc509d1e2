/*
 * One row of a new-hire request list, repeating a subset of NewHireRequestDto's members.
 */
using System;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewHireRequestGridDto
    {
        /// <summary>
        /// Non-nullable, so an unset value reads as 0 rather than null, unlike on
        /// NewHireRequestDto.
        /// </summary>
        public int NewHireRequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public DateTime? HiringDate { get; set; }
        public string PositionCode { get; set; }
        public DateTime CreationDate { get; set; }
        public byte MainType { get; set; }
        public byte DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public bool IsOnboarded { get; set; }
    }
}
