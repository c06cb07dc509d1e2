/*
 * Implements IOverTimeEventTypeAppService with an empty class body, adding no members of its own.
 */
using BLL.Workflow._IAppServices.BasicData;

namespace BLL.Workflow.AppServices.BasicData
{
    public class OverTimeEventTypeAppService : IOverTimeEventTypeAppService
    {
    }
}
