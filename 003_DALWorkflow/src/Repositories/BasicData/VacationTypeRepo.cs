/*
 * Stores the injected workflow context for vacation types; no queries are defined on it.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class VacationTypeRepo : IVacationTypeRepo
    {
        private readonly WorkflowContext _context;

        public VacationTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
