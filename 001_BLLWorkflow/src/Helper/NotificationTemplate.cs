namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Mobile notification template codes of the resignation signatures and its disclaimer.
    /// </summary>
    public enum NotificationTemplate
    {
        ApprovalAction = 65,
        AfterApprovedByDepartmentManager = 66,
        AfterRefuseByDepartmentManager = 67,
        AfterApprovedByYou = 110,
        AfterRejectedByYou = 111,
        DisReqSign = 112
    }
}
