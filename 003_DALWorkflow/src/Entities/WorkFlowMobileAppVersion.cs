using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WorkFlowMobileAppVersion")]
    public class WorkFlowMobileAppVersion
    {
        [Key]
        public int WorkFlowMobileAppVersionCode { get; set; }
    }
}
