/*
 * Declares IRequestTypeClosingExceptionAppService with no members, so implementing it requires
 * nothing.
 */
namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IRequestTypeClosingExceptionAppService
    {
    }
}
