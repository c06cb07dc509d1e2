using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    /// <summary>
    /// An employee a circular or decision was published to, and whether he has read it.
    /// </summary>
    [Table("WF_CircularsDecisionEmployee")]
    public class CircularsDecisionEmployee
    {
        [Key]
        public int CircularsDecisionEmployeeCode { get; set; }
        public int CircularsDecisionCode { get; set; }
        public int EmployeeCode { get; set; }
        public bool IsRead { get; set; }
        public DateTime? ReadDate { get; set; }

        [ForeignKey("EmployeeCode")]
        public virtual Employee EmployeeCodeNavigation { get; set; }
    }
}
