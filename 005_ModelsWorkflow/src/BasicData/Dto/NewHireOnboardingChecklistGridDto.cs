/*
 * Summary row per new hire: the name, an optional hiring date, and counts of all items and checked
 * items, such as 3 of 5.
 */
using System;

namespace Models.Workflow.BasicData.Dto
{
    public class NewHireOnboardingChecklistGridDto
    {
        public int NewHireRequestCode { get; set; }
        public string NewHireName { get; set; }
        public DateTime? HiringDate { get; set; }
        public int ChecksCount { get; set; }
        public int CheckedCount { get; set; }
    }
}
