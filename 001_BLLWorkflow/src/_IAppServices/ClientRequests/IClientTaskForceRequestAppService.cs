/*
 * Declares IClientTaskForceRequestAppService with no members, so any class satisfies it.
 */
namespace BLL.Workflow._IAppServices.ClientRequests
{
    public interface IClientTaskForceRequestAppService
    {
    }
}
