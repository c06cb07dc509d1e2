namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Value of WFResignationAddDisclaimerRequest.
    /// </summary>
    public enum DisclaimerYesOrNo
    {
        Yes = 1
    }
}
