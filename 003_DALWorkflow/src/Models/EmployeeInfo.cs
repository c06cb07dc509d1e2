/*
 * Flat view of one employee. It covers names, the section, department and division with bilingual
 * names, position, location, level, type and contract codes, hiring and contract-expiry dates,
 * branch, hierarchy and cost-center codes, email and linked user id.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class EmployeeInfo
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string English_Name { get; set; }
        /// <summary>
        /// EmployeeName sits beside Name, Arabic_Name and English_Name as a separate field, so each
        /// can be filled independently.
        /// </summary>
        public string EmployeeName { get; set; }
        public string SectionCode { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string DivisionCode { get; set; }
        public string PositionCode { get; set; }
        public string PositionName { get; set; }
        public string PositionNameAr { get; set; }
        /// <summary>
        /// Location, level and contract codes are nullable bytes, so each is either absent or in
        /// the range 0 to 255.
        /// </summary>
        public byte? LocationCode { get; set; }
        public byte? LevelCode { get; set; }
        public int? GeneralTypeCode { get; set; }
        public DateTime? HiringDate { get; set; }
        public DateTime? ContractExpireDate { get; set; }
        public byte? ContractCode { get; set; }
        public int? BranchId { get; set; }
        public string HirarchyCode { get; set; }
        public string CostCenterCode { get; set; }
        public string EMail { get; set; }
        /// <summary>
        /// Nullable, so an employee row can exist without a linked user id.
        /// </summary>
        public int? UserId { get; set; }
    }
}
