/*
 * Keeps the injected workflow context in a private field and declares no other members or data
 * access.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.General;

namespace DAL.Workflow.Repositories.General
{
    public class TaskForceRequestRepo : ITaskForceRequestRepo
    {
        private readonly WorkflowContext _context;

        public TaskForceRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
