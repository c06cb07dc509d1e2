namespace DAL.Workflow.Models.cs.Workflow
{
    /// <summary>
    /// RequestTypeGroupCode of a request type (WF_RequestTypeGroup).
    /// </summary>
    public enum eWFRequsts
    {
        Academic = 2
    }
}
