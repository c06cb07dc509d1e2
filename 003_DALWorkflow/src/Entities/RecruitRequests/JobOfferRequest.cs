using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    /// <summary>
    /// The details of a job offer request: the offer, the recruit job and the section; the
    /// candidate is the request's foreigner user.
    /// </summary>
    [Table("WF_JobOfferRequest")]
    public class JobOfferRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public int JobOfferCode { get; set; }
        public int RecruitJobCode { get; set; }
        public string SectionCode { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
