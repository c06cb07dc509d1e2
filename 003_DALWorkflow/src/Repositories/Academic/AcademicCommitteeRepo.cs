/*
 * Implements the academic committee repository contract, storing the WorkflowContext from its
 * constructor and adding no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicCommitteeRepo : IAcademicCommitteeRepo
    {
        private readonly WorkflowContext _context;

        public AcademicCommitteeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
