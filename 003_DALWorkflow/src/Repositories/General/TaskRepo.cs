/*
 * Gives the general Task entity, named here in full, the shared int-keyed repository operations,
 * with no members of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories.General;

namespace DAL.Workflow.Repositories.General
{

    public class TaskRepo : GenericRepository<DAL.Workflow.Entities.General.Task, int>, ITaskRepo
    {

        public TaskRepo(WorkflowContext context) : base(context)
        {
        }

    }
}
