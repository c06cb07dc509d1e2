/*
 * Entity whose only column is its integer key, PgsupervisionStatusCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_PgsupervisionStatus
    {
        [Key]
        public int PgsupervisionStatusCode { get; set; }
    }
}
