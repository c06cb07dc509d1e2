/*
 * Repository for academic award types on the generic int-keyed repository, adding an entity-based
 * Edit.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicAwardTypeRepo : GenericRepository<Academic_AwardType, int>, IAcademicAwardTypeRepo<Academic_AwardType>
    {
        public AcademicAwardTypeRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Forwards AwardTypeCode as the key, together with the entity, to the inherited keyed Edit
        /// overload.
        /// </summary>
        public void Edit(Academic_AwardType entity)
        {
            Edit(entity.AwardTypeCode, entity);
        }
    }
}
