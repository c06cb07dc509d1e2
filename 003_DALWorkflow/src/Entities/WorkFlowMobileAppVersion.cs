/*
 * Maps rows of WorkFlowMobileAppVersion, each pairing an app version number with an API version
 * number and a flag for whether the update is enforced.
 */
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
        public int MobileAppVersionNumber { get; set; }
        public int MobileApiVersionNumber { get; set; }
        public bool IsEnforceUpdate { get; set; }
    }
}
