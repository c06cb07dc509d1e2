/*
 * Flat payload describing a request for a deletion message. It holds the request type id with a
 * default name and an En name, the track code and request date, and the employee's code plus
 * section, department and position names in default and Ar forms.
 */
using System;

namespace Models.Workflow
{
    /// <summary>
    /// The request fields of the mail sent when a request is deleted.
    /// </summary>
    public class DataToSendToForDeletedRequest
    {
        public int RequestTypeId { get; set; }
        public string RequestTypeName { get; set; }
        public string RequestTypeNameEn { get; set; }
        public int trackCode { get; set; }
        public DateTime RequestDate { get; set; }
        /// <summary>
        /// Here the employee code is a string, while most other types in this code keep it as an
        /// int.
        /// </summary>
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string PositionName { get; set; }
        public string PositionNameAr { get; set; }
    }
}
