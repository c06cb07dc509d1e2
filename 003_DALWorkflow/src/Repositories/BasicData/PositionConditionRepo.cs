using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class PositionConditionRepo : IPositionConditionRepo
    {
        private readonly WorkflowContext _context;

        public PositionConditionRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
