using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    /// <summary>
    /// The details of a hire candidate request: the new employees request and the recruit job position the candidate (the request's foreigner user) is hired for.
    /// </summary>
    [Table("WF_HireCandidateRequest")]
    public class HireCandidateRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public long NewEmployeesRequestCode { get; set; }
        public string RecruitJobPositionCode { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest WFMasterRequestsCodeNavigation { get; set; }
    }
}
