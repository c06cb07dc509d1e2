/*
 * Entity whose only column is its integer key, ScientificActivityTypeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ScientificActivityType
    {
        [Key]
        public int ScientificActivityTypeCode { get; set; }
    }
}
