using System;

namespace Models.Workflow.ClientRequests
{
    /// <summary>
    /// A request of a client user (WF_ClientMasterRequests); BaseRequestCode links a cancel request
    /// to the request it cancels.
    /// </summary>
    public class WfClientMasterRequestDto
    {
        public int? MasterRequestCode { get; set; }
        public int RequestTypeId { get; set; }
        public int TrackCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string SectionCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public byte? DepartmentApproval { get; set; }
        public bool IsCanceled { get; set; }
        public int? BaseRequestCode { get; set; }
        public bool IsApplyDuplicate { get; set; }
    }
}
