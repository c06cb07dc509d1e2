using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    [Table("WF_ResignationRequest")]
    public class ResignationRequest
    {
        [Key]
        public int ResignationRequestCode { get; set; }
    }
}
