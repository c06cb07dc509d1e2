/*
 * Repository for academic beneficiary types on the generic int-keyed repository, adding only an
 * entity-based Edit.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicBeneficiaryTypeRepo : GenericRepository<Academic_BeneficiaryType, int>, IAcademicBeneficiaryTypeRepo<Academic_BeneficiaryType>
    {
        public AcademicBeneficiaryTypeRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Reads the key from BeneficiaryTypeCode and forwards it with the entity to the inherited
        /// keyed Edit overload.
        /// </summary>
        public void Edit(Academic_BeneficiaryType entity)
        {
            Edit(entity.BeneficiaryTypeCode, entity);
        }
    }
}
