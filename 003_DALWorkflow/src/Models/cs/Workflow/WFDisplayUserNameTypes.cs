namespace DAL.Workflow.Models.cs.Workflow
{
    /// <summary>
    /// DisplayUserName of a request type: 0 shows the signer's linked employee name, 1 the user
    /// account name.
    /// </summary>
    public enum WFDisplayUserNameTypes : byte
    {
        Employee = 0,
        User = 1
    }
}
