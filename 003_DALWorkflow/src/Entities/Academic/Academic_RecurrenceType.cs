/*
 * Entity whose only column is its integer key, RecurrenceTypeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_RecurrenceType
    {
        [Key]
        public int RecurrenceTypeCode { get; set; }
    }
}
