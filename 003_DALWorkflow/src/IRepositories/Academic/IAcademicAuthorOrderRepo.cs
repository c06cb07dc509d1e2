using DAL.Workflow.Entities.Academic;

namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicAuthorOrderRepo<TAcademicAuthorOrder> : IGenericRepository<Academic_AuthorOrder, int>
    {
        /// <summary>
        /// Adds an Edit that takes the key from the entity, beside the inherited Edit(id, entity).
        /// </summary>
        void Edit(Academic_AuthorOrder entity);
    }
}
