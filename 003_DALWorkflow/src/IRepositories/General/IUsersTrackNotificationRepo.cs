using DAL.Workflow.Entities;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.General
{
    public interface IUsersTrackNotificationRepo<TWfUserTrackNotification>
    {
        /// <summary>
        /// The settings with their track and request type; a null filter is not applied.
        /// </summary>
        List<WfUserTrackNotification> GetUsersTrackNotification(int? userId, int? requestTypeId);
        WfUserTrackNotification GetById(int id);
        void Add(WfUserTrackNotification entity);
        void Edit(int id, WfUserTrackNotification entity);
    }
}
