/*
 * Serves paginated searches of the sync exception log for screen 15614. It forwards the posted
 * SyncLogExceptionSearchModel to an injected ISyncLogExceptionAppService and wraps the result with
 * GetOk. A failure goes to DALTATOException.GetException, and its awaited result is returned
 * instead.
 */
using BLL.Workflow._IAppServices;
using DAL.Workflow.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.Integration;
using System;
using System.Threading.Tasks;

namespace API.Workflow.Controllers
{
    /// <summary>
    /// Screen Code: (15614) سجل اخطاء التزامن
    /// </summary>

    public class SyncLogExceptionController : WorkflowBaseController
    {
        #region "Feilds"
        private readonly ISyncLogExceptionAppService _appService;
        #endregion
        #region "CRUD Operations"
        public SyncLogExceptionController(ISyncLogExceptionAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        /// <summary>
        /// البحث عن سجل اخطاء التزامن حسب المعايير المحددة
        /// </summary>
        [DALTATOPermissionAction(15614)]
        [HttpPost]
        [Route("GetPaginatedSyncLogExceptions")]
        public async Task<IActionResult> GetPaginatedSyncLogException([FromBody] SyncLogExceptionSearchModel search)
        {

            try
            {
                // The service call is awaited here, so a faulted task is rethrown at this line and
                // reaches the catch below.
                var entities = await _appService.GetPaginatedSyncLogException(search);
                return GetOk(entities);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
    }
    #endregion

}
