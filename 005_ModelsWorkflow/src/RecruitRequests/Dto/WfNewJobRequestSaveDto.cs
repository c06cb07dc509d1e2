namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A new job request to add or edit: the master request with its NewJobRequestNavigations detail.
    /// </summary>
    public class WfNewJobRequestSaveDto : WfMasterRequestDto
    {
    }
}
