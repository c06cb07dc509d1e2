using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using Microsoft.Extensions.Configuration;

namespace API.Workflow.Controllers
{
    /// <summary>
    /// Base of the workflow controllers: the caller's headers and answers of the maker's base.
    /// </summary>
    public class WorkflowBaseController : DALTATOControllerBaseController
    {
        public WorkflowBaseController(IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
        }
    }
}
