/*
 * Entity whose only column is its integer key, RelevanceTypeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_RelevanceType
    {
        [Key]
        public int RelevanceTypeCode { get; set; }
    }
}
