namespace DAL.Workflow.Models.cs.Workflow
{
    /// <summary>
    /// CategoryCode of a request type.
    /// </summary>
    public enum eRequestsCategories
    {
        Employee = 1,
        Academic = 2
    }
}
