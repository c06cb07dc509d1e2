/*
 * Keeps the WorkflowContext for the school title type repository interface and declares no members
 * of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicSchoolTitleTypeRepo : IAcademicSchoolTitleTypeRepo<Academic_SchoolTitleType>
    {
        private readonly WorkflowContext _context;

        public AcademicSchoolTitleTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
