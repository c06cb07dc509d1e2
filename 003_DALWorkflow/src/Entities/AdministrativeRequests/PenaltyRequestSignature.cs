using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    [Table("WF_PenaltyRequestSignatures")]
    public class PenaltyRequestSignature
    {
        [Key]
        public int PenaltyRequestSignatureCode { get; set; }
    }
}
