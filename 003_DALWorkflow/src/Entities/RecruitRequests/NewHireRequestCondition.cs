using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    /// <summary>
    /// Whether the new hire meets one condition of the position.
    /// </summary>
    [Table("WF_NewHireRequestConditions")]
    public class NewHireRequestCondition
    {
        [Key]
        public int NewHireRequestConditionCode { get; set; }
        public int NewHireRequestCode { get; set; }
        public int PositionConditionCode { get; set; }
        public bool IsFulfilled { get; set; }
    }
}
