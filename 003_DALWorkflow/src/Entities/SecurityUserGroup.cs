/*
 * A join row that places a security user in a security group by their codes. No navigations are
 * declared, so both links are plain codes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("SecurityUserGroups")]
    public class SecurityUserGroup
    {
        [Key]
        public int SecurityUserGroupCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int SecurityGroupCode { get; set; }
    }
}
