using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    /// <summary>
    /// A privilege (screen function or authorization code) granted to a security group.
    /// </summary>
    [Table("SecurityGroupPrivileges")]
    public class SecurityGroupPrivilege
    {
        [Key]
        public int SecurityGroupPrivilegeCode { get; set; }
        public int SecurityGroupCode { get; set; }
        public int PrivilegeCode { get; set; }
    }
}
