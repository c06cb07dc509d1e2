/*
 * Entity whose only column is its integer key, PartenerCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_Partener
    {
        [Key]
        public int PartenerCode { get; set; }
    }
}
