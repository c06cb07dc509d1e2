/*
 * Repository for academic activity types, built on the generic int-keyed repository, that adds
 * only an entity-based Edit.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicActivityTypeRepo : GenericRepository<Academic_ActivityType, int>, IAcademicActivityTypeRepo<Academic_ActivityType>
    {
        public AcademicActivityTypeRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Reads the key from ActivityTypeCode and passes it with the entity to the inherited keyed
        /// Edit overload.
        /// </summary>
        public void Edit(Academic_ActivityType entity)
        {
            Edit(entity.ActivityTypeCode, entity);
        }
    }
}
