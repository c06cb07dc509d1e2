using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.BasicData
{
    /// <summary>
    /// A condition a new hire must meet for a position.
    /// </summary>
    [Table("WF_PositionConditions")]
    public class PositionCondition
    {
        [Key]
        public int PositionConditionCode { get; set; }
        public string PositionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
    }
}
