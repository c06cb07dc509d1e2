namespace DAL.Workflow.IRepositories
{
    /// <summary>
    /// IGenericRepository for entities that keep their creation and modification data in an owned
    /// Audit (CreateModify).
    /// </summary>
    public interface IGenericAuditRepository<T, TId> : IGenericRepository<T, TId> where T : class
    {
    }
}
