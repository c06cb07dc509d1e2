/*
 * Entity whose only column is its integer key, CurricularActivityCategoryCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CurricularActivityCategory
    {
        [Key]
        public int CurricularActivityCategoryCode { get; set; }
    }
}
