using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    /// <summary>
    /// The details of a request to rehire a former employee (the request's employee): the rehire date, contract, section and position.
    /// </summary>
    [Table("WF_RehireEmployeeRequest")]
    public class RehireEmployeeRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public DateTime? RehireDate { get; set; }
        public int? ContractCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
