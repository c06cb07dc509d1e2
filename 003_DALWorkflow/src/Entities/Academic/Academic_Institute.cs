/*
 * Entity whose only column is its integer key, InstituteCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_Institute
    {
        [Key]
        public int InstituteCode { get; set; }
    }
}
