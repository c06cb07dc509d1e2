namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A rehire request to add or edit: the master request with its WF_RehireEmployeeRequestNavigation detail.
    /// </summary>
    public class WfRehireEmployeeRequestSaveDto : WfMasterRequestDto
    {
    }
}
