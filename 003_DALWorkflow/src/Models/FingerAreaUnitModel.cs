/*
 * A unit belonging to a finger-area project, with its unit number and unit code both kept as
 * strings.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class FingerAreaUnitModel
    {
        public int FingerAreaUnitCode { get; set; }
        public int FingerAreaProjectCode { get; set; }
        public string UnitNumber { get; set; }
        public string UnitCode { get; set; }
    }
}
