/*
 * Keeps the WorkflowContext for the research profile repository interface and adds no members of
 * its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicResearchProfileRepo : IAcademicResearchProfileRepo
    {
        private readonly WorkflowContext _context;

        public AcademicResearchProfileRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
