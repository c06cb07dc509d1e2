using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.General;

namespace DAL.Workflow.Repositories.General
{
    public class CircularsDecisionRepo : ICircularsDecisionRepo
    {
        private readonly WorkflowContext _context;

        public CircularsDecisionRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
