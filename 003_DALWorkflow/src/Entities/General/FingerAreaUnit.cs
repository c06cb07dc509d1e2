/*
 * Stores one unit of a finger area project, with its unit number and unit code kept as text. It
 * joins the project by FingerAreaProjectCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    [Table("FingerAreaUnits")]
    public class FingerAreaUnit
    {
        [Key]
        public int FingerAreaUnitCode { get; set; }
        public int FingerAreaProjectCode { get; set; }
        public string UnitNumber { get; set; }
        public string UnitCode { get; set; }
    }
}
