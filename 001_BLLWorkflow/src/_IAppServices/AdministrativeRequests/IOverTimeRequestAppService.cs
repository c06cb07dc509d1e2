/*
 * Declares IOverTimeRequestAppService with no members, so implementing it requires nothing.
 */
namespace BLL.Workflow._IAppServices.AdministrativeRequests
{
    public interface IOverTimeRequestAppService
    {
    }
}
