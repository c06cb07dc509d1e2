/*
 * An app service class that implements its interface and has no members of its own.
 */
using BLL.Workflow._IAppServices;

namespace BLL.Workflow.AppServices
{
    public class CompensationDayOfRequestFinalSignatureAppService : ICompensationDayOfRequestFinalSignatureAppService
    {
    }
}
