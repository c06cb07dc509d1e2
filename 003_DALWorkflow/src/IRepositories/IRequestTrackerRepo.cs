/*
 * Returns a user's tracked requests as a composable RequestTrackerModel query built from a search
 * model.
 */
using DAL.Workflow.Models;
using System.Linq;

namespace DAL.Workflow.IRepositories
{
    public interface IRequestTrackerRepo
    {
        IQueryable<RequestTrackerModel> GetRequestTrackerByUser(RequestTrackerSearchModel search);
    }
}
