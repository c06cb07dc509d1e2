/*
 * Declares IPermissionRequestAppService with no members, so any class satisfies it.
 */
namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    public interface IPermissionRequestAppService
    {
    }
}
