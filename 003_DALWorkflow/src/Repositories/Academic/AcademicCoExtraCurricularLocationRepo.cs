/*
 * Repository for co- and extra-curricular locations on the generic int-keyed repository, adding
 * only an entity-based Edit.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicCoExtraCurricularLocationRepo : GenericRepository<Academic_CoExtraCurricularLocation, int>, IAcademicCoExtraCurricularLocationRepo<Academic_CoExtraCurricularLocation>
    {
        public AcademicCoExtraCurricularLocationRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Reads CoExtraCurricularLocationCode as the key and forwards it with the entity to the
        /// inherited keyed Edit overload, so callers need not pass the id separately.
        /// </summary>
        public void Edit(Academic_CoExtraCurricularLocation entity)
        {
            Edit(entity.CoExtraCurricularLocationCode, entity);
        }
    }
}
