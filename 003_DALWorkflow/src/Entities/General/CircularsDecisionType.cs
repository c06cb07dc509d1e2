using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    /// <summary>
    /// A kind of circular or decision published to employees.
    /// </summary>
    [Table("WF_CircularsDecisionType")]
    public class CircularsDecisionType
    {
        [Key]
        public int CircularsDecisionTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
    }
}
