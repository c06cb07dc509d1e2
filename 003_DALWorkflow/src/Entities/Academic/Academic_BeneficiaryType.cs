/*
 * Lookup entity keyed by BeneficiaryTypeCode, holding a display name and an Arabic name.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.Academic
{
    public class Academic_BeneficiaryType
    {
        [Key]
        public int BeneficiaryTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
