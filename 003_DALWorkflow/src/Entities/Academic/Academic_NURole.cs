/*
 * Entity whose only column is its integer key, NURoleCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_NURole
    {
        [Key]
        public int NURoleCode { get; set; }
    }
}
