/*
 * Repository for academic agency natures on the generic int-keyed repository, adding only an
 * entity-based Edit.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicAgencyNatureRepo : GenericRepository<Academic_AgencyNature, int>, IAcademicAgencyNatureRepo<Academic_AgencyNature>
    {
        public AcademicAgencyNatureRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Takes the key from AgencyNatureCode and forwards it, with the entity, to the inherited
        /// keyed Edit overload.
        /// </summary>
        public void Edit(Academic_AgencyNature entity)
        {
            Edit(entity.AgencyNatureCode, entity);
        }
    }
}
