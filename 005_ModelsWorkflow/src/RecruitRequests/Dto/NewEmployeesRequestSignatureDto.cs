using System;
using System.Collections.Generic;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewEmployeesRequestSignatureDto
    {
        public string UserName { get; set; }
        public string PositionName { get; set; }
        public string ImagePath { get; set; }
        public int RequestStatusId { get; set; }
        public string ApprovalName { get; set; }
        public SecurityUserDto SecurityUserCodeNavigations { get; set; }
        public WfRequestStatusDto RequestStatusCodeNavigations { get; set; }
    }
}
