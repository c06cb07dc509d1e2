/*
 * Entity whose only column is its integer key, CommitteeTypeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CommitteeType
    {
        [Key]
        public int CommitteeTypeCode { get; set; }
    }
}
