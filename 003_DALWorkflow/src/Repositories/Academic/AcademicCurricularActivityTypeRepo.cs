/*
 * Implements the curricular activity type repository contract for Academic_CurricularActivityType,
 * keeping the given WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicCurricularActivityTypeRepo : IAcademicCurricularActivityTypeRepo<Academic_CurricularActivityType>
    {
        private readonly WorkflowContext _context;

        public AcademicCurricularActivityTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
