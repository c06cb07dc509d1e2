/*
 * Entity whose only column is its integer key, ResearchProfileTypeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ResearchProfileType
    {
        [Key]
        public int ResearchProfileTypeCode { get; set; }
    }
}
