/*
 * Takes its sponsor role operations from GenericRepository; its own Edit passes the entity's
 * SponserRoleCode as the key, so callers hand over only the entity.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicSponserRoleRepo : GenericRepository<Academic_SponserRole, int>, IAcademicSponserRoleRepo<Academic_SponserRole>
    {
        public AcademicSponserRoleRepo(WorkflowContext context) : base(context)
        {
        }

        public void Edit(Academic_SponserRole entity)
        {
            Edit(entity.SponserRoleCode, entity);
        }
    }
}
