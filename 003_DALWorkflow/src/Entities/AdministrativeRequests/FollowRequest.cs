/*
 * Maps WF_FollowRequest, a follow-up row tied to a request by RequestCode and RequestTypeCode. It
 * records whether the employee needs a salary advance, an air ticket or a visa, along with
 * CreateModify audit data.
 */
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
        public int RequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int EmployeeCode { get; set; }
        public bool SalaryAdvanceRequired { get; set; }
        public bool AirTicketRequired { get; set; }
        public bool VisaRequired { get; set; }
        public SharedKernel.Global.Entities.CreateModify Audit { get; set; }

        /// <summary>
        /// This is a single reference, not a collection, to a FollowResignationRequest.
        /// </summary>
        public virtual FollowResignationRequest FollowResignationRequests { get; set; }
    }
}
