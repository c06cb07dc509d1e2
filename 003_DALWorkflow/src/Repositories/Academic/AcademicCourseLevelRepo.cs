/*
 * Implements the course level repository contract for Academic_CourseLevel, holding the given
 * WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicCourseLevelRepo : IAcademicCourseLevelRepo<Academic_CourseLevel>
    {
        private readonly WorkflowContext _context;

        public AcademicCourseLevelRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
