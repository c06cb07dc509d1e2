using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class MonthlyEffectTypeRepo : IMonthlyEffectTypeRepo
    {
        private readonly WorkflowContext _context;

        public MonthlyEffectTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
