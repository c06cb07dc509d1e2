/*
 * A finger-area log tied to a login id and an optional project, carrying its unit link rows and
 * task link rows as lists.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class FingerAreaLogsModel
    {
        public int FingerAreaLogId { get; set; }
        public int LoginId { get; set; }
        public int? FingerAreaProjectsCode { get; set; }
        public List<FingerAreaLogUnitsModel> FingerAreaLogUnits { get; set; }
        public List<FingerAreaLogTasksModel> FingerAreaLogTasks { get; set; }
    }
}
