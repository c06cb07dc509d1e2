using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.RecruitRequests
{
    [Table("WF_JobOfferRequest")]
    public class JobOfferRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
    }
}
