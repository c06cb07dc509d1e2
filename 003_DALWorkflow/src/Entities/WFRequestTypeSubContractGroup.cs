/*
 * A join row in WF_RequestTypeSubContractGroup that ties a request type to a subcontract group.
 * WfRequestType lists these rows, and each row reaches its SubContractGroup through
 * SubContractGroupCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_RequestTypeSubContractGroup")]
    public class WFRequestTypeSubContractGroup
    {
        [Key]
        public int RequestTypeSubContractGroupCode { get; set; }
        public int RequestTypeId { get; set; }
        public int SubContractGroupCode { get; set; }

        [ForeignKey(nameof(SubContractGroupCode))]
        public virtual SubContractGroup SubContractGroupCodeNavigation { get; set; }
    }
}
