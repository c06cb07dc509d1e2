/*
 * Entity whose only column is its integer key, CommitteeAuthorizationCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CommitteeAuthorization
    {
        [Key]
        public int CommitteeAuthorizationCode { get; set; }
    }
}
