namespace DAL.Workflow.IRepositories.SecurityAuth
{
    /// <summary>
    /// Holds the DAL.Workflow.IRepositories.SecurityAuth namespace that IUnitOfWork imports.
    /// </summary>
    internal interface ISecurityAuthMarker
    {
    }
}
