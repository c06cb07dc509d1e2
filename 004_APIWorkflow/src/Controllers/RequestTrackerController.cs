/*
 * Exposes the request tracker over HTTP by passing calls to an injected IRequestTrackerAppService
 * and wrapping each result with GetOk from DALTATOControllerBaseController. The two actions tied
 * to screen 15695 fill in caller data from the base class before delegating: the search is pinned
 * to ActionBy, and the edit stamps every item with its modifier and dates after setting the
 * service's LogData. Any exception in an action is handed to DALTATOException.GetException, whose
 * awaited result becomes the response; that await is the only asynchronous step, because the
 * service calls run synchronously.
 */
using BLL.Workflow._IAppServices;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.Workflow;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using System;
using System.Net;
using System.Threading.Tasks;

namespace API.Workflow.Controllers
{
    /// <summary>
    /// متعقب الطلبات
    /// </summary>
    public class RequestTrackerController : DALTATOControllerBaseController
    {

        private readonly IRequestTrackerAppService _appService;

        public RequestTrackerController(IRequestTrackerAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
           : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        /// <summary>
        /// استرجاع متعقب الطلبات حسب المستخدم  
        /// Screen code: 15695       
        /// </summary>
        /// <returns></returns>
        [DALTATOPermissionAction(15695)]
        [HttpPost]
        [Route("GetRequestTrackerByUser")]
        public async Task<IActionResult> GetRequestTrackerByUser(RequestTrackerSearchDto searchDto)
        {
            try
            {
                // Overwrites any user id sent by the client with the acting user, so this search
                // returns only that user's tracker entries.
                searchDto.SrchUserId = ActionBy;
                var entities = _appService.GetRequestTrackerByUser(searchDto);
                return GetOk(entities);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// تعديل تعيينات متتبع الطلبات  
        /// Screen code: 15695      
        /// </summary>
        /// <returns></returns>
        [DALTATOPermissionAction(15695)]
        [HttpPut]
        [Route("EditRequestTracker")]
        public async Task<IActionResult> EditRequestTracker(RequestTrackerUpdateListDto model)
        {
            try
            {
                // Passes the fixed value 716 in the menu-code position, where the other
                // controllers pass the request's MenuCode.
                _appService.LogData = DAL.Workflow.HeaderData.CreateLogData(IPAddress, ActionBy, 716, WinUserName, IsAuditingDataEnabled);
                // Every item gets the same ActionBy and ActionDate before the save. If Items is
                // null, this line throws, and the catch turns that into the error response.
                model.Items.ForEach(item =>
                {
                    item.ModifiedBy = ActionBy;
                    item.ModificationDate = ActionDate;
                    item.ModificationDateHijri = BLL.Workflow.Helper.DateUtilities.ConvertDateToHijri(ActionDate, 0);
                });
                _appService.EditRequestTracker(model);
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Carries no permission attribute, unlike the other two actions here.
        /// </summary>
        [HttpGet]
        [Route("GetFollowStatusRequestTracker")]
        public async Task<IActionResult> GetFollowStatusRequestTracker()
        {
            try
            {
                var entities = _appService.GetFollowStatusRequestTracker();
                return GetOk(entities);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
    }
}
