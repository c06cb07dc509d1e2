/*
 * Implements the academic publication repository contract, storing the WorkflowContext from its
 * constructor and adding no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicPublicationRepo : IAcademicPublicationRepo
    {
        private readonly WorkflowContext _context;

        public AcademicPublicationRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
