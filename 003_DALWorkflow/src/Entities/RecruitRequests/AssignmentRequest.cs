using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    /// <summary>
    /// The details of an employee assignment request: the contract, section and position assigned.
    /// </summary>
    [Table("WF_AssignmentRequest")]
    public class AssignmentRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public int ContractCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
