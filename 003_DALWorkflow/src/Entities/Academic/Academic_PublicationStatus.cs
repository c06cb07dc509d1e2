/*
 * Entity whose only column is its integer key, PublicationStatusCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_PublicationStatus
    {
        [Key]
        public int PublicationStatusCode { get; set; }
    }
}
