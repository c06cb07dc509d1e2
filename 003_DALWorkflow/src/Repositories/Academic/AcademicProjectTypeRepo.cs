/*
 * Implements the project type repository contract for Academic_ProjectType, holding the given
 * WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicProjectTypeRepo : IAcademicProjectTypeRepo<Academic_ProjectType>
    {
        private readonly WorkflowContext _context;

        public AcademicProjectTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
