/*
 * Entity whose only column is its integer key, OnCampusLocationCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_OnCampusLocation
    {
        [Key]
        public int OnCampusLocationCode { get; set; }
    }
}
