using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// One tracked request of a user: a master request with the names of its type, its department
    /// approval status and its employee.
    /// </summary>
    public class RequestTrackerModel
    {
        public int? RequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeArabicName { get; set; }
        public string EmployeeEnglishName { get; set; }
        public int? RequestTypeCode { get; set; }
        public string RequestTypeName { get; set; }
        public string RequestTypeNameEn { get; set; }
        public string RequestStatusName { get; set; }
        public string RequestStatusNameEn { get; set; }
        public byte FollowStatusCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public DateTime CreationDate { get; set; }
        public string Notes { get; set; }
        public byte? DepartmentApproval { get; set; }
        public bool? IsMasterRequest { get; set; }
    }
}
