/*
 * Entity whose only column is its integer key, LogisticCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_Logistic
    {
        [Key]
        public int LogisticCode { get; set; }
    }
}
