using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.BasicData
{
    /// <summary>
    /// The kind of a permission request's time (its status name in the request lists).
    /// </summary>
    public class TimePermissionsKind
    {
        [Key]
        public int TimePermissionsKindCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
