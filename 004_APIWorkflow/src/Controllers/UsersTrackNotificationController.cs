/*
 * Reads and saves the per-user notification settings of the request tracker for screen 3226. It
 * passes calls to an injected IUsersTrackNotificationAppService and wraps the results with GetOk.
 * Reading needs permission 3226 and saving needs 3227. Errors in either action are routed to
 * DALTATOException.GetException.
 */
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using System;
using System.Threading.Tasks;

namespace API.Workflow.Controllers
{
    /// <summary>
    /// Screen Code: (3226) الاشعارات في متعقب الطلبات
    /// </summary>


    public class UsersTrackNotificationController : DALTATOControllerBaseController
    {
        private readonly IUsersTrackNotificationAppService _appService;

        public UsersTrackNotificationController(IUsersTrackNotificationAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManagerForCore)
            : base(configuration, integrationManagerForCore)
        {
            _appService = appService;
        }

        #region "CRUD Operations"

        /// <summary>
        /// جلب بيانات اشعارات متعقب الطلبات
        /// </summary>
        [HttpGet("GetUsersTrackNotification")]
        [DALTATOPermissionAction(3226)]
        public async Task<IActionResult> GetUsersTrackNotification(int? userId, int? requestTypeId)
        {
            try
            {
                // Both filters are nullable and passed on unchanged, so leaving either out of the
                // query string sends null to the service.
                var result = _appService.GetUsersTrackNotification(userId, requestTypeId);

                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// تعديل اشعارات متعقب الطلبات
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(3227)]
        public async Task<IActionResult> SaveUserTrackNotification(System.Collections.Generic.List<Models.Workflow.UserTrackNotificationDto> lstUserTrackNotificationModel)
        {

            try
            {
                // Audit data is assigned to the service before the save, so it is set when the
                // whole list is written in one call.
                _appService.LogData = DAL.Workflow.HeaderData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                var result = _appService.SaveUserTrackNotification(lstUserTrackNotificationModel);

                // Returns whatever SaveUserTrackNotification yields, not a fixed status.
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        #endregion
    }
}
