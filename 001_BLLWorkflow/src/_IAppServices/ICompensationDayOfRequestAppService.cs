/*
 * Declares ICompensationDayOfRequestAppService with no members, so any class satisfies it.
 */
namespace BLL.Workflow._IAppServices
{
    public interface ICompensationDayOfRequestAppService
    {
    }
}
