/*
 * Maps one circular or decision row: its type, subject, details, date, optional rule filter, email
 * flag, deleted flag and audit data. Its collection lists the employees linked to it.
 */
using SharedKernel.Global.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    /// <summary>
    /// A circular or decision published to the employees of a rule filter (to every active
    /// employee when it has none).
    /// </summary>
    [Table("WF_CircularsDecision")]
    public class CircularsDecision
    {
        [Key]
        public int CircularsDecisionCode { get; set; }
        public int CircularsDecisionTypeCode { get; set; }
        public string Subject { get; set; }
        public string Details { get; set; }
        public DateTime DecisionDate { get; set; }
        public int? EmployeeRuleFilterCode { get; set; }
        public bool SendEmail { get; set; }
        /// <summary>
        /// The deleted state lives on the row itself, so reads that should hide deleted decisions
        /// have to test this flag.
        /// </summary>
        public bool IsDeleted { get; set; }
        public CreateModify Audit { get; set; }

        [ForeignKey("CircularsDecisionTypeCode")]
        public virtual CircularsDecisionType CircularsDecisionTypeCodeNavigation { get; set; }

        /// <summary>
        /// On a collection, the attribute names the key column of CircularsDecisionEmployee, so
        /// that type must carry a CircularsDecisionCode property.
        /// </summary>
        [ForeignKey("CircularsDecisionCode")]
        public virtual ICollection<CircularsDecisionEmployee> CircularsDecisionEmployees { get; set; } = new HashSet<CircularsDecisionEmployee>();
    }
}
