/*
 * Lookup entity keyed by SponserRoleCode, holding a display name and an Arabic name.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_SponserRole
    {
        [Key]
        public int SponserRoleCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
