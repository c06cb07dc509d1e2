/*
 * Maps the UserType table through data-annotation attributes and repeats the General.UserType
 * codes as int constants, so a stored UserTypeCode can be compared with them without a cast.
 */
using DAL.Workflow.Entities;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow
{
    /// <summary>
    /// A user type (table UserType). The services name the routing codes of General.UserType
    /// through this class too, so its constants mirror them.
    /// </summary>
    [Table("UserType")]
    public class UserType
    {
        /// <summary>
        /// These are compile-time constants, so callers keep the old values until they are
        /// recompiled after General.UserType changes.
        /// </summary>
        public const int Employee = (int)General.UserType.Employee;
        public const int Manager = (int)General.UserType.Manager;
        public const int Management = (int)General.UserType.Management;
        public const int FirstSignatoryAuthority = (int)General.UserType.FirstSignatoryAuthority;
        public const int SecondSignatoryAuthority = (int)General.UserType.SecondSignatoryAuthority;
        public const int AfterTakenAction = (int)General.UserType.AfterTakenAction;
        public const int FingerPrintDataEntry = (int)General.UserType.FingerPrintDataEntry;
        public const int CurrentUser = (int)General.UserType.CurrentUser;

        [Key]
        public int UserTypeCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        /// <summary>
        /// Nullable, so a row can leave this unset, which is distinct from false.
        /// </summary>
        public bool? HaveEmployee { get; set; }
        /// <summary>
        /// Starts as an empty set, so conditions can be added to a new instance without a null
        /// check.
        /// </summary>
        public virtual ICollection<UserTypeDisclaimerCondition> UserTypeDisclaimerCondition { get; set; } = new HashSet<UserTypeDisclaimerCondition>();
    }
}
