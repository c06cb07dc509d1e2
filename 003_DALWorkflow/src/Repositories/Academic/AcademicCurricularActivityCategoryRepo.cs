/*
 * Implements the curricular activity category repository contract for
 * Academic_CurricularActivityCategory, keeping the WorkflowContext it receives and declaring no
 * methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicCurricularActivityCategoryRepo : IAcademicCurricularActivityCategoryRepo<Academic_CurricularActivityCategory>
    {
        private readonly WorkflowContext _context;

        public AcademicCurricularActivityCategoryRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
