/*
 * Keeps the WorkflowContext for the scientific activity type repository interface and declares no
 * members of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicScientificActivityTypeRepo : IAcademicScientificActivityTypeRepo<Academic_ScientificActivityType>
    {
        private readonly WorkflowContext _context;

        public AcademicScientificActivityTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
