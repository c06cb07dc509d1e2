/*
 * Entity whose only column is its integer key, ProgramTitleTypeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ProgramTitleType
    {
        [Key]
        public int ProgramTitleTypeCode { get; set; }
    }
}
