/*
 * Extra data for a check-point log: the area and project codes, plus position task codes and unit
 * codes, each held as a single string rather than a list.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class FingerAreaCustomeDataModel
    {
        public int FingerAreaCheckPointLogCode { get; set; }
        public int FingerAreaCode { get; set; }
        public int FingerAreaProjectsCode { get; set; }
        public string PositionTaskCodes { get; set; }
        public string FingerAreaUnitCodes { get; set; }
    }
}
