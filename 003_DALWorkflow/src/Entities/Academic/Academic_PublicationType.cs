/*
 * Entity whose only column is its integer key, PublicationTypeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_PublicationType
    {
        [Key]
        public int PublicationTypeCode { get; set; }
    }
}
