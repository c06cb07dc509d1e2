namespace DAL.Workflow
{
    /// <summary>
    /// Codes stored on the master requests and compared by the request tracker.
    /// </summary>
    public class WorkflowEnums
    {
        /// <summary>
        /// FollowStatusCode of WF_MasterRequests.
        /// </summary>
        public enum WfFollowStatusEnum : byte
        {
            UnderFollowing = 1,
            Closed = 2,
        }

        /// <summary>
        /// DepartmentApproval of a request: 0 pending, 1 accepted, 2 refused.
        /// </summary>
        public enum WfDepartmentApprovalEnum : byte
        {
            Pending = 0,
            Accepted = 1,
            Refused = 2,
        }
    }
}
