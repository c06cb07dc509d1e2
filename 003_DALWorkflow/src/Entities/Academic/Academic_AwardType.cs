/*
 * Lookup entity keyed by AwardTypeCode, holding a display name and an Arabic name.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_AwardType
    {
        [Key]
        public int AwardTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
