/*
 * Entity whose only column is its integer key, CourseLevelCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CourseLevel
    {
        [Key]
        public int CourseLevelCode { get; set; }
    }
}
