using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.General;

namespace DAL.Workflow.Repositories.General
{
    public class CircularsDecisionTypeRepo : ICircularsDecisionTypeRepo
    {
        private readonly WorkflowContext _context;

        public CircularsDecisionTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
