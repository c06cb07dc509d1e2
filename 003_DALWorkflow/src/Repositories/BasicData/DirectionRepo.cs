/*
 * Holds the shared workflow context for directions and exposes no operations, so it neither reads
 * nor writes data.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class DirectionRepo : IDirectionRepo
    {
        private readonly WorkflowContext _context;

        public DirectionRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
