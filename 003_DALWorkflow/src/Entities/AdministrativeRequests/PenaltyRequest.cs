using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    [Table("WF_PenaltyRequest")]
    public class PenaltyRequest
    {
        [Key]
        public int PenaltyRequestCode { get; set; }
    }
}
