/*
 * Stores the injected workflow context for overtime types; nothing reads or writes through it.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class OverTimeTypeRepo : IOverTimeTypeRepo
    {
        private readonly WorkflowContext _context;

        public OverTimeTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
