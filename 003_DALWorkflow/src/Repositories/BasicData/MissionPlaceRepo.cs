/*
 * Holds the injected workflow context for mission places; no methods use it yet.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class MissionPlaceRepo : IMissionPlaceRepo
    {
        private readonly WorkflowContext _context;

        public MissionPlaceRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
