using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    /// <summary>
    /// The resignation part of a follow-up: one row for its follow request.
    /// </summary>
    [Table("WF_FollowResignationRequest")]
    public class FollowResignationRequest
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int FollowRequestCode { get; set; }
        public DateTime ResignationDate { get; set; }

        [ForeignKey("FollowRequestCode")]
        [InverseProperty("FollowResignationRequests")]
        public virtual FollowRequest FollowRequestNavigation { get; set; }
    }
}
