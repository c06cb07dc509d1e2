using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    /// <summary>
    /// The details of a new job request: the section of the job.
    /// </summary>
    [Table("WF_NewJobRequest")]
    public class NewJobRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public string SectionCode { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestsCodeNavigation { get; set; }
    }
}
