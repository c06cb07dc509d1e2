/*
 * Entity whose only column is its integer key, OutComeTypeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_OutComeType
    {
        [Key]
        public int OutComeTypeCode { get; set; }
    }
}
