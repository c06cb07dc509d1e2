/*
 * Entity whose only column is its integer key, ProfDevCommunityServiceStatusCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ProfDevCommunityServiceStatus
    {
        [Key]
        public int ProfDevCommunityServiceStatusCode { get; set; }
    }
}
