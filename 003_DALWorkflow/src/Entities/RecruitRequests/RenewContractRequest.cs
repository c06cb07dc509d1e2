using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    /// <summary>
    /// The details of a contract renewal request: the contract and its period.
    /// </summary>
    [Table("WF_RenewContractRequest")]
    public class RenewContractRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public int ContractCode { get; set; }
        public DateTime? ContractFromDate { get; set; }
        public DateTime? ContractToDate { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
