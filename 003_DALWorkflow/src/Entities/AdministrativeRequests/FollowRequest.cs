using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    [Table("WF_FollowRequest")]
    public class FollowRequest
    {
        [Key]
        public int FollowRequestCode { get; set; }
    }
}
