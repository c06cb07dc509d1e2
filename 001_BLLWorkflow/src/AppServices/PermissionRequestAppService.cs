/*
 * Empty class that implements IPermissionRequestAppService and declares no members.
 */
using BLL.Workflow._IAppServices.AttendanceRequests;

namespace BLL.Workflow.AppServices
{
    public class PermissionRequestAppService : IPermissionRequestAppService
    {
    }
}
