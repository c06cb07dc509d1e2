using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.Helpdesk
{
    /// <summary>
    /// The details of a helpdesk request: its type, module and the linked work item of the outside tracker.
    /// </summary>
    [Table("WF_HelpdeskRequest")]
    public class HelpdeskRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public int HelpdeskTypeCode { get; set; }
        public int AppModuleCode { get; set; }
        public int? AzureDevOpsWorkItemId { get; set; }
        public int? HelpdeskStatusCode { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
