using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.BasicData
{
    /// <summary>
    /// A kind of keeping (custody) that keeping requests are filed under.
    /// </summary>
    [Table("WF_KeepingType")]
    public class KeepingType
    {
        [Key]
        public int KeepingTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
    }
}
