using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A check-in of an employee in a project of a finger area, with the tasks and units worked.
    /// </summary>
    public class FingerPrintInProjectModel
    {
        public int EmployeeCode { get; set; }
        public DateTime CheckDateTime { get; set; }
        public int FingerAreaCode { get; set; }
        public int FingerAreaProjectsCode { get; set; }
        public List<int> PositionTasksCodeLst { get; set; }
        public List<int> FingerAreaUnitsCodeLst { get; set; }
    }
}
