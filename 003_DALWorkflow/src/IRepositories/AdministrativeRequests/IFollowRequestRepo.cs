/*
 * Declares a single write: adding a FollowRequest entity.
 */
using DAL.Workflow.Entities.AdministrativeRequests;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IFollowRequestRepo
    {
        void Add(FollowRequest entity);
    }
}
