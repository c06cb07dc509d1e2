/*
 * Maps a condition row of a master request in WF_MasterRequestsConditions, holding only its own
 * key and the MasterRequestCode it belongs to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_MasterRequestsConditions")]
    public class WfMasterRequestsCondition
    {
        [Key]
        public int MasterRequestConditionCode { get; set; }
        public int MasterRequestCode { get; set; }
    }
}
