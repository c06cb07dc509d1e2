/*
 * Search criteria made of a quick-search flag and text, or an optional type code and an optional
 * from/to date range.
 */
using System;

namespace Models.CircularsDecision
{
    public class CircularsDecisionSearch
    {
        public bool IsQuickSearch { get; set; }
        public string SrchQuickSearch { get; set; }
        public int? SrchCircularsDecisionTypeCode { get; set; }
        public DateTime? SrchFromDate { get; set; }
        public DateTime? SrchToDate { get; set; }
    }
}
