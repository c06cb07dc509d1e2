using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    /// <summary>
    /// The details of an HR transfer request: the new section and its cost center.
    /// </summary>
    [Table("WF_TransferRequest")]
    public class TransferRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public string NewSectionCode { get; set; }
        public string CostCenter { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
