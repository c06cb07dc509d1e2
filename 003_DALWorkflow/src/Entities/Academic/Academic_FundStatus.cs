/*
 * Entity whose only column is its integer key, FundStatusCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_FundStatus
    {
        [Key]
        public int FundStatusCode { get; set; }
    }
}
