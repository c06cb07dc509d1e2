/*
 * Maps a finger area project: names, cost center and project codes, an active flag and audit data.
 * Its navigations reach the cost center, the project's area links and its units.
 */
using SharedKernel.Global.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    [Table("FingerAreaProjects")]
    public class FingerAreaProject
    {
        [Key]
        public int FingerAreaProjectsCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public string CostCenterCode { get; set; }
        public string ProjectCode { get; set; }
        public bool IsActive { get; set; }
        public CreateModify Audit { get; set; }
        /// <summary>
        /// CostCenterCode is a string, so the cost center's key must be a string as well.
        /// </summary>
        [ForeignKey("CostCenterCode")]
        public virtual BasicData.CostCenter CostCenter { get; set; }
        /// <summary>
        /// The two collections join on differently spelled columns. Details use
        /// FingerAreaProjectsCode and units use FingerAreaProjectCode, each matching its own class.
        /// </summary>
        [ForeignKey("FingerAreaProjectsCode")]
        public virtual ICollection<FingerAreaProjectDetail> FingerAreaProjectDetails { get; set; } = new HashSet<FingerAreaProjectDetail>();
        [ForeignKey("FingerAreaProjectCode")]
        public virtual ICollection<FingerAreaUnit> FingerAreaUnits { get; set; } = new HashSet<FingerAreaUnit>();
    }
}
