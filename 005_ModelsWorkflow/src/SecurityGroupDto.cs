/*
 * Describes a security group and the users in it.
 */
using System.Collections.Generic;

namespace Models.Workflow
{
    public class SecurityGroupDto
    {
        public int SecurityGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsEditable { get; set; }
        public bool IsDefault { get; set; }
        public int? PasswordPolicyCode { get; set; }

        public virtual ICollection<SecurityUserDto> SecurityUsers { get; set; }
        public SecurityGroupDto()
        {
            // Starts with an empty HashSet, so SecurityUsers is never null on a newly built
            // instance.
            SecurityUsers = new HashSet<SecurityUserDto>();
        }
    }
}
