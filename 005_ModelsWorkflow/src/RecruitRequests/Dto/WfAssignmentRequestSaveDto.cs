namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// An assignment request to add or edit: the master request with its AssignmentRequestNavigations detail.
    /// </summary>
    public class WfAssignmentRequestSaveDto : WfMasterRequestDto
    {
    }
}
