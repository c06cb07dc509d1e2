/*
 * Takes its semester operations from GenericRepository; its own Edit passes the entity's
 * SemesterCode as the key, so callers hand over only the entity.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicSemesterRepo : GenericRepository<Academic_Semester, int>, IAcademicSemesterRepo<Academic_Semester>
    {
        public AcademicSemesterRepo(WorkflowContext context) : base(context)
        {
        }

        public void Edit(Academic_Semester entity)
        {
            Edit(entity.SemesterCode, entity);
        }
    }
}
