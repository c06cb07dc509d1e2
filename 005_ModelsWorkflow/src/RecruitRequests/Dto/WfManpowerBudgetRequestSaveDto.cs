namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A manpower budget request to add or edit: the master request with its WF_ManpowerBudgetRequestNavigations detail.
    /// </summary>
    public class WfManpowerBudgetRequestSaveDto : WfMasterRequestDto
    {
    }
}
