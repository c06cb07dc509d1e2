/*
 * Implements the PG supervision repository contract, storing the WorkflowContext from its
 * constructor and adding no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicPGSupervisionRepo : IAcademicPGSupervisionRepo
    {
        private readonly WorkflowContext _context;

        public AcademicPGSupervisionRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
