using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    /// <summary>
    /// The delegation (Emp_Delegation row) a delegation master request asks to activate.
    /// </summary>
    [Table("WF_EmployeeDelegationRequest")]
    public class EmployeeDelegationRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public int DelegationId { get; set; }
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
