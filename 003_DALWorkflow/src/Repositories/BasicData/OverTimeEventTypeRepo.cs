/*
 * Keeps the workflow context passed to its constructor and declares no data access beyond that.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class OverTimeEventTypeRepo : IOverTimeEventTypeRepo
    {
        private readonly WorkflowContext _context;

        public OverTimeEventTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
