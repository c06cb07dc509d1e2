/*
 * Holds the text values for a penalty request message: employee, department, section and position
 * names, the penalty date, the employee code, signatory and receiver names in both languages, and
 * a signature link.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    public class PenaltyRequestFields
    {
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        /// <summary>
        /// Already formatted text, not a DateTime.
        /// </summary>
        public string PenaltyDate { get; set; }
        public string PositionName { get; set; }
        public string PositionNameAr { get; set; }
        /// <summary>
        /// Text here, although PenaltyRequestDto types the employee code as int.
        /// </summary>
        public string EmployeeCode { get; set; }
        public string SignatoryName { get; set; }
        public string SignatoryNameAr { get; set; }
        public string ReceiverUserNameEn { get; set; }
        public string ReceiverUserNameAr { get; set; }
        public string SignatureLink { get; set; }
    }
}
