/*
 * Declares IVehicleRequestAppService with no members, so any class satisfies it.
 */
namespace BLL.Workflow._IAppServices
{
    public interface IVehicleRequestAppService
    {
    }
}
