using DAL.Workflow.Entities.Academic;

namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicAgencyNatureRepo<TAcademicAgencyNature> : IGenericRepository<Academic_AgencyNature, int>
    {
        /// <summary>
        /// Adds an Edit that takes the key from the entity, beside the inherited Edit(id, entity).
        /// </summary>
        void Edit(Academic_AgencyNature entity);
    }
}
