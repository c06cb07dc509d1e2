/*
 * Entity whose only column is its integer key, CommitteeLevelCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CommitteeLevel
    {
        [Key]
        public int CommitteeLevelCode { get; set; }
    }
}
