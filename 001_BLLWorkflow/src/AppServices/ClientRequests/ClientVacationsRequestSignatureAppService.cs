/*
 * An app service class that implements its interface and has no members of its own.
 */
using BLL.Workflow._IAppServices.ClientRequests;

namespace BLL.Workflow.AppServices.ClientRequests
{
    public class ClientVacationsRequestSignatureAppService : IClientVacationsRequestSignatureAppService
    {
    }
}
