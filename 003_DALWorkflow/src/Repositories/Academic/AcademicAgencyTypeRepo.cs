/*
 * Repository for academic agency types on the generic int-keyed repository, adding an entity-based
 * Edit.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicAgencyTypeRepo : GenericRepository<Academic_AgencyType, int>, IAcademicAgencyTypeRepo<Academic_AgencyType>
    {
        public AcademicAgencyTypeRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Forwards AgencyTypeCode as the key, together with the entity, to the inherited keyed
        /// Edit overload.
        /// </summary>
        public void Edit(Academic_AgencyType entity)
        {
            Edit(entity.AgencyTypeCode, entity);
        }
    }
}
