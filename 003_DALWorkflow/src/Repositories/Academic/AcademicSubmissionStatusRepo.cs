/*
 * Takes its submission status operations from GenericRepository; its own Edit passes the entity's
 * SubmissionStatusCode as the key, so callers hand over only the entity.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicSubmissionStatusRepo : GenericRepository<Academic_SubmissionStatus, int>, IAcademicSubmissionStatusRepo<Academic_SubmissionStatus>
    {
        public AcademicSubmissionStatusRepo(WorkflowContext context) : base(context)
        {
        }

        public void Edit(Academic_SubmissionStatus entity)
        {
            Edit(entity.SubmissionStatusCode, entity);
        }
    }
}
