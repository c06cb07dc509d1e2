/*
 * Entity whose only column is its integer key, ProjectTypeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ProjectType
    {
        [Key]
        public int ProjectTypeCode { get; set; }
    }
}
