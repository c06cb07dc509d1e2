/*
 * Links a shift to a section, with an availability flag and an optional MDT timestamp.
 */
using System;

namespace Models.Workflow
{
    public class ShiftSectionDto
    {
        public int SerialAuto { get; set; }
        public int ShiftCode { get; set; }
        public string SectionCode { get; set; }
        public bool? Available { get; set; }
        public DateTime? MDT { get; set; }
    }
}
