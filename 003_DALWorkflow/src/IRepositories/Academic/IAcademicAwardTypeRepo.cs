using DAL.Workflow.Entities.Academic;

namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicAwardTypeRepo<TAcademicAwardType> : IGenericRepository<Academic_AwardType, int>
    {
        /// <summary>
        /// Adds an Edit that takes the key from the entity, beside the inherited Edit(id, entity).
        /// </summary>
        void Edit(Academic_AwardType entity);
    }
}
