/*
 * Empty class that implements IOverTimeRequestAppService and declares no members.
 */
using BLL.Workflow._IAppServices.AdministrativeRequests;

namespace BLL.Workflow.AppServices
{
    public class OverTimeRequestAppService : IOverTimeRequestAppService
    {
    }
}
