/*
 * Lookup entity keyed by AgencyTypeCode, holding a display name and an Arabic name.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_AgencyType
    {
        [Key]
        public int AgencyTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
