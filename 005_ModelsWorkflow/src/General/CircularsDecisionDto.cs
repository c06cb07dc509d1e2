/*
 * Describes one circular or decision: its type code and name, subject, details, date, an optional
 * employee rule filter, and flags for sending email and read state.
 */
using System;

namespace Models.Workflow.General
{
    public class CircularsDecisionDto
    {
        public int CircularsDecisionCode { get; set; }
        public int CircularsDecisionTypeCode { get; set; }
        public string CircularsDecisionTypeName { get; set; }
        public string Subject { get; set; }
        public string Details { get; set; }
        public DateTime DecisionDate { get; set; }
        /// <summary>
        /// Nullable, so a decision can carry no employee rule filter at all.
        /// </summary>
        public int? EmployeeRuleFilterCode { get; set; }
        public bool SendEmail { get; set; }
        public bool IsRead { get; set; }
    }
}
