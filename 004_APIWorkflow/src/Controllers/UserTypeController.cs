/*
 * Manages user types over HTTP: listing, fetching, adding, editing and deleting them, reading the
 * maximum code, and reading or saving the disclaimer conditions linked to a type. Every action
 * delegates to an injected IUserTypeAppService and wraps what it returns with GetOk from
 * DALTATOControllerBaseController, while exceptions are routed to DALTATOException.GetException.
 * The four write actions share one pattern: they first assign the service's LogData from
 * HeaderData.CreateLogData using the caller's IP address, user, menu code, Windows user name and
 * auditing flag, then make the call. Permission codes split by operation: 3330 for reading, 3331
 * for adding, 3332 for editing and 3333 for deleting.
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
    public class UserTypeController : DALTATOControllerBaseController
    {
        #region - Feilds - 
        private readonly IUserTypeAppService _userTypeAppService;

        #endregion

        public UserTypeController(IUserTypeAppService userTypeAppService, IConfiguration configuration, IIntegrationManagerForCore integrationManagerForCore)
            : base(configuration, integrationManagerForCore)
        {
            _userTypeAppService = userTypeAppService;

        }

        /// <summary>
        /// البحث في نوع المستخدم
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [DALTATOPermissionAction(3330)]
        public async Task<IActionResult> GetAll()
        {
            try
            {
                // Runs synchronously; the method is async only so the catch can await
                // DALTATOException.GetException.
                var result = _userTypeAppService.GetAll();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// جلب نوع المستخدم حسب رقم الدخول
        /// </summary>
        /// <returns></returns>
        [HttpGet("{id}")]
        [DALTATOPermissionAction(3330)]
        public async Task<IActionResult> GetById(int id)
        {
            try
            {
                var result = _userTypeAppService.GetById(id);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// اضافة نوع مستخدم جديد
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(3331)]
        public async Task<IActionResult> Post([FromBody] Models.Workflow.UserTypeDto model)
        {
            try
            {
                // LogData is assigned before Add, so the audit details are in place when the
                // insert runs.
                _userTypeAppService.LogData = HeaderData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);

                var result = _userTypeAppService.Add(model);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// تعديل نوع مستخدم حالي
        /// </summary>
        /// <returns></returns>
        [HttpPut]
        [DALTATOPermissionAction(3332)]
        public async Task<IActionResult> Put([FromBody] Models.Workflow.UserTypeDto model)
        {
            try
            {
                // No id comes from the route, so the record to edit is identified only by what the
                // body model carries.
                _userTypeAppService.LogData = HeaderData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);

                var result = _userTypeAppService.Edit(model);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// حذف نوع مستخدم حالي
        /// </summary>
        /// <returns></returns>
        [HttpDelete("{id}")]
        [DALTATOPermissionAction(3333)]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _userTypeAppService.LogData = HeaderData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);

                // The id comes from the route, and whatever the service returns for the delete is
                // sent back unchanged.
                var result = _userTypeAppService.Delete(id);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// GetMaxCode, GetUserTypeDisclaimerCondition and GetAllUserTypes carry no permission
        /// attribute, unlike the actions above them.
        /// </summary>
        [HttpGet("GetMaxCode")]
        public async Task<IActionResult> GetMaxCode()
        {
            try
            {
                var result = _userTypeAppService.GetMaxCode();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }


        /// <summary>
        /// البحث بواسطة النوع 
        /// </summary>
        [HttpGet("GetUserTypeDisclaimerCondition/{userTypeCode}")]
        public async Task<IActionResult> GetUserTypeDisclaimerCondition(int userTypeCode)
        {
            try
            {
                // Looks up the disclaimer conditions by the type code taken from the route
                // segment.
                var result = _userTypeAppService.GetUserTypeDisclaimerCondition(userTypeCode);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }


        /// <summary>
        /// ارتباط شروط اخلاء السؤلية بنوع المستخدم
        /// </summary>
        [HttpPost("SaveUserTypeDisclaimerCondition")]
        [DALTATOPermissionAction(3332)]
        public async Task<IActionResult> SaveUserTypeDisclaimerCondition(Models.Workflow.SaveUserTypeDisclaimerConditionDto dto)
        {
            try
            {
                // This action is guarded by the same permission code as editing a type, 3332, and
                // sets LogData before saving in the same way as the other write actions.
                _userTypeAppService.LogData = HeaderData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);

                _userTypeAppService.SaveUserTypeDisclaimerCondition(dto);
                // Returns the status value rather than a service result, because nothing from
                // SaveUserTypeDisclaimerCondition is kept.
                return GetOk(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }


        #region Additional
        /// <summary>
        /// جلب جميع انواع المستخدمين
        /// </summary>        
        [HttpGet("GetAllUserTypes")]
        public async Task<IActionResult> GetAllUserTypes()
        {
            try
            {
                // Reads through GetAllUserTypes, a different service method from the GetAll used
                // by the permission-checked listing above.
                var entities = _userTypeAppService.GetAllUserTypes();
                return GetOk(entities);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        #endregion
    }
}
