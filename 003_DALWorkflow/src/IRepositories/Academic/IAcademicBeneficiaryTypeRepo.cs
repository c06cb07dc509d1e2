using DAL.Workflow.Entities.Academic;

namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicBeneficiaryTypeRepo<TAcademicBeneficiaryType> : IGenericRepository<Academic_BeneficiaryType, int>
    {
        /// <summary>
        /// Adds an Edit that takes the key from the entity, beside the inherited Edit(id, entity).
        /// </summary>
        void Edit(Academic_BeneficiaryType entity);
    }
}
