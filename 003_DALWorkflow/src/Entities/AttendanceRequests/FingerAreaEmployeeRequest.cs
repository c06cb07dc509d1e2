using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    /// <summary>
    /// The details of a closed-area computers request: the finger area, project, checkpoint log, position tasks and units, and whether the employee joins the area.
    /// </summary>
    [Table("WF_FingerAreaEmployeeRequest")]
    public class FingerAreaEmployeeRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public int FingerAreaCode { get; set; }
        public int? ProjectCode { get; set; }
        public int FingerAreaCheckPointLogCode { get; set; }
        public string PositionTaskCode { get; set; }
        public string UnitCode { get; set; }
        public bool AddEmployeeToFingerArea { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
