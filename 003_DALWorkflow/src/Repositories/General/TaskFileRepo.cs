/*
 * Gives TaskFile entities the generic int-keyed repository operations, keeping its own reference
 * to the WorkflowContext passed to the base.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories.General;

namespace DAL.Workflow.Repositories.General
{

    public class TaskFileRepo : GenericRepository<TaskFile, int>, ITaskFileRepo
    {
        private readonly WorkflowContext _context;

        public TaskFileRepo(WorkflowContext context) : base(context)
        {
           _context = context;
        }
    }
}
