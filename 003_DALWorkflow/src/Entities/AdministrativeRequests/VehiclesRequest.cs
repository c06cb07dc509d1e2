using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    /// <summary>
    /// The details of a vehicle request; an approver may set its cost.
    /// </summary>
    [Table("WF_VehiclesRequest")]
    public class VehiclesRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public decimal? VehicleCost { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }
}
