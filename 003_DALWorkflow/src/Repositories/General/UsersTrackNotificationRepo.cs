/*
 * Reads user track-notification settings with their track and request type loaded, optionally
 * narrowed to one user, one request type, or both.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.General;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.General
{
    public class UsersTrackNotificationRepo : GenericRepository<WfUserTrackNotification, int>, IUsersTrackNotificationRepo<WfUserTrackNotification>
    {
        private readonly WorkflowContext _context;

        public UsersTrackNotificationRepo(WorkflowContext context) : base(context)
        {
            _context = context;
        }

        public List<WfUserTrackNotification> GetUsersTrackNotification(int? userId, int? requestTypeId)
        {
            // A null filter argument leaves its condition out, so passing both as null returns
            // every row.
            var query = _context.WfUserTrackNotifications.Include(p => p.Track).Include(p => p.RequestType).AsQueryable();
            if (userId.HasValue)
                query = query.Where(p => p.UserId == userId.Value);
            if (requestTypeId.HasValue)
                query = query.Where(p => p.RequestTypeId == requestTypeId.Value);
            // The three-key order gives a stable listing grouped by user, then request type, then
            // track.
            return query.OrderBy(p => p.UserId).ThenBy(p => p.RequestTypeId).ThenBy(p => p.TrackId).ToList();
        }
    }
}
