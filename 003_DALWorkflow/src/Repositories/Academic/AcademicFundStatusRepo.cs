/*
 * Implements the fund status repository contract for Academic_FundStatus, holding the given
 * WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicFundStatusRepo : IAcademicFundStatusRepo<Academic_FundStatus>
    {
        private readonly WorkflowContext _context;

        public AcademicFundStatusRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
