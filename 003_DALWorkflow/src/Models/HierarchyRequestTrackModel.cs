/*
 * Pairs a hierarchy code with a section code, both held as strings.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class HierarchyRequestTrackModel
    {
        public string HirarchyCode { get; set; }
        public string SectionCode { get; set; }
    }
}
