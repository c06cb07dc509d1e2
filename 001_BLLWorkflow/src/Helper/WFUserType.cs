namespace BLL.Workflow.Helper
{
    /// <summary>
    /// User type by which a signatory is looked up; 15 resolves the signer through the user id.
    /// </summary>
    public enum WFUserType
    {
        EmployeeRequester = 15
    }
}
