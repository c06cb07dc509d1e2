/*
 * Holds the workflow context passed at construction and defines no queries or writes of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.General;

namespace DAL.Workflow.Repositories.General
{
    public class GeneralTypeRepo : IGeneralTypeRepo
    {
        private readonly WorkflowContext _context;

        public GeneralTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
