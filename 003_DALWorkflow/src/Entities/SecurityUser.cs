/*
 * Maps an application user to the SecurityUser table: login name, display names in two languages,
 * activity and notification flags, and an optional link to an Employee. Workflow entities point at
 * SecurityUserCode to record who created or signed a request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("SecurityUser")]
    public class SecurityUser
    {
        [Key]
        public int SecurityUserCode { get; set; }
        public string UserName { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// EmployeeCode is nullable, so a user need not be an employee; EmployeeCodeNavigation is
        /// then null.
        /// </summary>
        public int? EmployeeCode { get; set; }
        [ForeignKey("EmployeeCode")]
        public virtual Employee EmployeeCodeNavigation { get; set; }
        public int? UserTypeCode { get; set; }
        public bool IsActive { get; set; }
        public bool AttendanceByProject { get; set; }
        public int? DefaultBranchId { get; set; }
        public bool RecieveEmailNotifications { get; set; }
        public string SectionCode { get; set; }
        public int? RandomPasswordStatus { get; set; }
        public int? ClientUserCode { get; set; }
        public bool IsGeneral { get; set; }
        public string Email { get; set; }
        public string MobileLang { get; set; }
    }
}
