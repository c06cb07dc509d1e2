// Stand-in for the maker's API base controller (not served by any registry): reads the caller
// from the request headers and answers GetOk with the value.
using DALTATO.Integration;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using System;
using System.Linq;

namespace DALTATO.ApiCoreBase
{
    [ApiController]
    [Route("api/[controller]")]
    public class DALTATOControllerBaseController : ControllerBase
    {
        protected readonly IConfiguration Configuration;
        protected readonly IIntegrationManagerForCore IntegrationManager;

        public DALTATOControllerBaseController(IConfiguration configuration, IIntegrationManagerForCore integrationManager)
        {
            Configuration = configuration;
            IntegrationManager = integrationManager;
        }

        protected int ActionBy => int.TryParse(Header("actionBy"), out int value) ? value : 0;
        protected int MenuCode => int.TryParse(Header("MenuCode"), out int value) ? value : 0;
        protected string WinUserName => Header("WinUserName");
        protected bool IsAuditingDataEnabled => bool.TryParse(Header("IsAuditingDataEnabled"), out bool value) && value;
        protected bool IsSendMail => bool.TryParse(Header("IsSendMail"), out bool value) && value;
        protected bool IsGeneralPassword => bool.TryParse(Header("IsGeneralPassword"), out bool value) && value;
        protected bool IsFromMobile => bool.TryParse(Header("IsFromMobile"), out bool value) && value;
        protected string IPAddress => HttpContext?.Connection?.RemoteIpAddress?.ToString();
        protected DateTime ActionDate => DateTime.Now;

        protected IActionResult GetOk(object value) => Ok(value);

        private string Header(string name) => HttpContext?.Request?.Headers[name].FirstOrDefault();
    }
}
