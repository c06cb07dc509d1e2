/*
 * Entity whose only column is its integer key, SchoolTitleTypeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_SchoolTitleType
    {
        [Key]
        public int SchoolTitleTypeCode { get; set; }
    }
}
