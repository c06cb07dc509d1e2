using DAL.Workflow.Entities.Academic;

namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicActivityTypeRepo<TAcademicActivityType> : IGenericRepository<Academic_ActivityType, int>
    {
        /// <summary>
        /// Adds an Edit that takes the key from the entity, beside the inherited Edit(id, entity).
        /// </summary>
        void Edit(Academic_ActivityType entity);
    }
}
