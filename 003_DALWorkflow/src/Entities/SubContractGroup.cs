/*
 * Maps the SubContractGroup table by its key alone, which is enough for
 * WFRequestTypeSubContractGroup to reference it through a navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("SubContractGroup")]
    public class SubContractGroup
    {
        [Key]
        public int SubContractGroupCode { get; set; }
    }
}
