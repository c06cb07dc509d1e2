/*
 * Keeps the WorkflowContext for the Scopus category repository interface and declares no members
 * of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicScopusCategoryRepo : IAcademicScopusCategoryRepo<Academic_ScopusCategory>
    {
        private readonly WorkflowContext _context;

        public AcademicScopusCategoryRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
