/*
 * Entity whose only column is its integer key, ProfDevCommunityServiceTypeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ProfDevCommunityServiceType
    {
        [Key]
        public int ProfDevCommunityServiceTypeCode { get; set; }
    }
}
