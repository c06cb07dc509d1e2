using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    /// <summary>
    /// The details of a manpower budget request: the section, the budget period and whether the section manager approves.
    /// </summary>
    [Table("WF_ManpowerBudgetRequest")]
    public class WfManpowerBudgetRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public string SectionCode { get; set; }
        public bool ApproveSectionManager { get; set; }
        public int PYear { get; set; }
        public int Period { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
