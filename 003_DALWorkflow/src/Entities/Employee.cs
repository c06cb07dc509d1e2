/*
 * Entity for the Employees table, keyed by EmployeeCode, which the request entities use as their
 * employee foreign key. It holds identity, contact, organization, contract and salary columns. Of
 * these, only SectionCode, SecurityUsers and EmployeesExtend have navigations. The other codes
 * (department, position, level, contract, cost center and the like) are plain values with no
 * relationship mapped here. EmployeesExtend shares the EmployeeCode key, so at most one extension
 * row matches each employee.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("Employees")]
    public class Employee
    {
        [Key]
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string SectionCode { get; set; }
        /// <summary>
        /// SectionCode is text, so the key of the Section it points to must be text too.
        /// </summary>
        [ForeignKey("SectionCode")]
        public virtual Section SectionCodeNavigation { get; set; }
        public string DepartmentCode { get; set; }
        public string PositionCode { get; set; }
        /// <summary>
        /// The same column as Arabic_Name (the code reads it under both names).
        /// </summary>
        [NotMapped]
        public string ArabicName { get => Arabic_Name; set => Arabic_Name = value; }
        public string EMail { get; set; }
        public string Mobile { get; set; }
        /// <summary>
        /// Active (a byte) and IsActive (a bool) are separate columns, and neither is set from the
        /// other here.
        /// </summary>
        public byte Active { get; set; }
        public int? GeneralTypeCode { get; set; }
        public double? TotalSalary { get; set; }
        public DateTime? HiringDate { get; set; }
        public DateTime? ContractExpireDate { get; set; }
        public string EmployeeGuide { get; set; }
        public bool? Sex { get; set; }
        /// <summary>
        /// Pairs with SecurityUser.EmployeeCodeNavigation, so these are the users tied to this
        /// employee.
        /// </summary>
        [InverseProperty("EmployeeCodeNavigation")]
        public virtual ICollection<SecurityUser> SecurityUsers { get; set; } = new HashSet<SecurityUser>();
        public byte? LocationCode { get; set; }
        public bool IsActive { get; set; }
        public string DivisionCode { get; set; }
        public byte? LevelCode { get; set; }
        public int? HrStatusCode { get; set; }
        public int? NationalityType { get; set; }
        public string CostCenterCode { get; set; }
        public string HirarchyCode { get; set; }
        public int? ReplacementEmployeeCode { get; set; }
        public int? GuarantorEmployeeCode { get; set; }
        public byte? ContractCode { get; set; }
        public DateTime? ContractFromDate { get; set; }
        public double? BasicSalary { get; set; }
        public double? StandardNet { get; set; }
        public int? BranchId { get; set; }
        public byte? TimeScheduleCode { get; set; }
        /// <summary>
        /// The ForeignKey names EmployeeCode, which is this entity's own key, so the extension row
        /// is found by the same code.
        /// </summary>
        [ForeignKey("EmployeeCode")]
        public virtual EmployeesExtend EmployeesExtend { get; set; }
    }
}
