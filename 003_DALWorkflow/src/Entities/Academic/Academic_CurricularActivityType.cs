/*
 * Entity whose only column is its integer key, CurricularActivityTypeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CurricularActivityType
    {
        [Key]
        public int CurricularActivityTypeCode { get; set; }
    }
}
