/*
 * Carries a check-in to a project: employee, check time, area and project codes, plus the lists of
 * position task codes and unit codes selected.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow
{
    public class FingerPrintInProjectDto
    {
        public int FingerAreaCheckPointLogCode { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime CheckDateTime { get; set; }
        public int FingerAreaCode { get; set; }
        public int FingerAreaProjectsCode { get; set; }
        public List<int> PositionTasksCodeLst { get; set; }
        public List<int> FingerAreaUnitsCodeLst { get; set; }
    }
}
