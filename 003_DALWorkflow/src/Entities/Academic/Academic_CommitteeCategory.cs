/*
 * Entity whose only column is its integer key, CommitteeCategoryCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CommitteeCategory
    {
        [Key]
        public int CommitteeCategoryCode { get; set; }
    }
}
