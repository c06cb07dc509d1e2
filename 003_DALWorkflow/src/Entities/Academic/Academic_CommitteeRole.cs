/*
 * Entity whose only column is its integer key, CommitteeRoleCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CommitteeRole
    {
        [Key]
        public int CommitteeRoleCode { get; set; }
    }
}
