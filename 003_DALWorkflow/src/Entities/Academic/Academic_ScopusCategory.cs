/*
 * Entity whose only column is its integer key, ScopusCategoryCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ScopusCategory
    {
        [Key]
        public int ScopusCategoryCode { get; set; }
    }
}
