/*
 * Keeps the injected workflow context for resignation reasons; no member reads or writes through
 * it.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class ResignationReasonRepo : IResignationReasonRepo
    {
        private readonly WorkflowContext _context;

        public ResignationReasonRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
