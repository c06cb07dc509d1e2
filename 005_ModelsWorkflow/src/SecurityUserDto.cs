/*
 * Describes a security user: group, flags, language and skin, contact details, the linked employee
 * and user type, and limits such as MaxStorageSize and SecurityLevel.
 */
namespace Models.Workflow
{
    public class SecurityUserDto
    {
        public SecurityUserDto()
        {
        }

        public int SecurityUserCode { get; set; }
        public int SecurityGroupCode { get; set; }
        public string UserName { get; set; }
        public bool IsActive { get; set; }
        public bool IsAdmin { get; set; }
        public string Lang { get; set; }
        public string MobileLang { get; set; }
        public string Skin { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string ImagePath { get; set; }
        public string UserImage { get; set; }
        public bool IsEditable { get; set; }
        public string Email { get; set; }
        public bool RecieveEmailNotifications { get; set; }
        /// <summary>
        /// Nullable, because a user may have no linked employee. EmployeeCodeNavigation holds that
        /// employee when it is loaded.
        /// </summary>
        public int? EmployeeCode { get; set; }
        public int? UserTypeCode { get; set; }
        public int? DefaultMenuCode { get; set; }
        public int? MaxStorageSize { get; set; }
        public int SecurityLevel { get; set; }
        public bool IsFirstLogin { get; set; }
        public bool IsGeneral { get; set; }

        /// <summary>
        /// These two navigation properties are virtual, and nothing here populates them.
        /// </summary>
        public virtual EmployeeDto EmployeeCodeNavigation { get; set; }

        public virtual UserTypeDto UserTypeCodeNavigation { get; set; }

    }
}
