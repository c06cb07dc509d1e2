/*
 * Declares reading user notification tracking with nullable user and request type filters, and
 * saving a batch of entries.
 */
using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices
{
    public interface IUsersTrackNotificationAppService : ILogData
    {
        List<UserTrackNotificationDto> GetUsersTrackNotification(int? userId, int? requestTypeId);

        int SaveUserTrackNotification(List<UserTrackNotificationDto> lstUserTrackNotificationModel);
    }
}
