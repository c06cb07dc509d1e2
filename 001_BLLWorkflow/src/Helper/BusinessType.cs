namespace BLL.Workflow.Helper
{
    /// <summary>
    /// User types (UserType ids) that the change day off signatures look their signatory up by.
    /// </summary>
    public enum BusinessType
    {
        HR = 3
    }
}
