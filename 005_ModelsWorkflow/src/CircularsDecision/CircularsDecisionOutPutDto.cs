/*
 * Output view of one CircularsDecision record: its type code and name, subject, details, decision
 * date, and whether it has been read.
 */
using System;

namespace Models.CircularsDecision
{
    public class CircularsDecisionOutPutDto
    {
        public int CircularsDecisionCode { get; set; }
        public int CircularsDecisionTypeCode { get; set; }
        public string CircularsDecisionTypeName { get; set; }
        public string Subject { get; set; }
        public string Details { get; set; }
        public DateTime DecisionDate { get; set; }
        public bool IsRead { get; set; }
    }
}
