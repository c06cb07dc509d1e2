/*
 * A keeping-type entry of a new hire request, reached from WF_NewHireRequest.WF_Keepings through
 * NewHireRequestCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_Keeping")]
    public class WF_Keeping
    {
        [Key]
        public int KeepingCode { get; set; }
        public int NewHireRequestCode { get; set; }
        public int KeepingTypeCode { get; set; }
    }
}
