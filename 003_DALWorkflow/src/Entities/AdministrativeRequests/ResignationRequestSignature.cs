using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    [Table("WF_ResignationRequestSignatures")]
    public class ResignationRequestSignature
    {
        [Key]
        public int ResignationRequestSignatureCode { get; set; }
    }
}
