/*
 * Keeps the WorkflowContext for the research profile type repository interface and declares no
 * members of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicResearchProfileTypeRepo : IAcademicResearchProfileTypeRepo<Academic_ResearchProfileType>
    {
        private readonly WorkflowContext _context;

        public AcademicResearchProfileTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
