using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.BasicData
{
    /// <summary>
    /// A type of time permission, and whether it must join an approved vacation before or after
    /// it.
    /// </summary>
    public class TimePermissionsType
    {
        [Key]
        public int TimePermissionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool MustHaveVacationBefor { get; set; }
        public bool MustHaveVacationAfter { get; set; }
    }
}
