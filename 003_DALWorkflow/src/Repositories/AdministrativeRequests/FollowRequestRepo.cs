/*
 * Stages new follow requests on the WorkflowContext; they are stored when the context is saved.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class FollowRequestRepo : IFollowRequestRepo
    {
        private readonly WorkflowContext _context;

        public FollowRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public void Add(FollowRequest entity)
        {
            _context.FollowRequests.Add(entity);
        }
    }
}
