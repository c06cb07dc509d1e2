using BLL.Workflow._IAppServices.PurchasesRequests;
using DAL.Workflow;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.Workflow;
using Models.Workflow.PurchasesRequests.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.Integration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace API.Workflow.Controllers
{
    /// <summary>
    /// المشتريات
    /// <br />
    /// الوصف : التحكم بطلبات المشتريات .
    /// </summary>
    public class PurchasesRequestController : WorkflowBaseController
    {
        private readonly IPurchasesRequestAppService _appService;

        public PurchasesRequestController(IPurchasesRequestAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [HttpGet]
        public IActionResult GetPurchasesRequest()
        {
            return GetOk(1);
        }
        #region CRUD Operation    

        /// <summary>
        /// بحث في طلبات المشتريات
        /// <br />
        /// الوصف : البحث بالمعيار المدخل من شاشة بحث طلبات المشتريات .
        /// </summary>
        [DALTATOAuthorizationAction]
        [HttpPost]
        [Route("SearchPurchasesRequest")]
        public async Task<IActionResult> SearchPurchasesRequest([FromBody] RequestSearchDto search)
        {
            // Every action here routes any exception through DALTATOException.GetException. The
            // methods are async only for that await; the service calls themselves run
            // synchronously.
            try
            {
                var entities = _appService.GetAll(search);
                return GetOk(entities);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }



        /// <summary>
        /// تفاصيل طلب مشتريات بواسطة رقم الطلب الرئيسي
        /// <br />
        /// الوصف : استرجاع جميع بيانات تفاصيل طلب المشتريات لطلب مشتريات بواسطة رقم الطلب الرئيسي قبل ادخال التوقيع كما يلي :
        ///  ,عناصر خطوات الطلب (اسماء الخطوات والحالات)
        ///  ,معلومات 
        ///  ,تفاوضيات المشتريات وكميات المواد المطلوبة
        ///  ,ملاحظات الخطوة
        ///  ,ملاحظات التفاوض لكل مادة في طلب المشتريات
        ///  ,عناصر التوقيع
        ///  ,قسم التوقيع
        ///  ,توقيعات مقدم الطلب
        ///  ,الحقول المخفية ولم يتم استخدامها الى الان .
        /// </summary>
        [DALTATOAuthorizationAction]
        [HttpGet]
        [Route("GetDetails/{id}")]
        public async Task<IActionResult> GetDetails(int id)
        {
            try
            {
                var entities = _appService.GetDetails(id);
                return GetOk(entities);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }




        /// <summary>
        /// ... غير معتمد تم تعديله الى طلبات الموردين
        /// الوصف : جلب جميع تفاصيل طلب المشتريات لطلب مشتريات معين بواسطة رقم الطلب الرئيسي قبل التوقيع وذلك لعرضها في رسالة ارسال البريد الالكتروني 
        /// المستخدم في هذه الحالة :عند انشاء طلب مشتريات جديد
        /// توقف في حاله طلبات الموردين
        /// </summary>
        [DALTATOAuthorizationAction]
        [HttpGet]
        [Route("GetWithOutSigById/{id}")]
        public async Task<IActionResult> GetWithOutSigById(int id)
        {
            try
            {
                var entities = _appService.GetWithOutSigById(id);
                return GetOk(entities);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }






        /// <summary>
        /// الوصف : جلب موضوع طلب المشتريات والمستودع  لطلب مشتريات معين بواسطة رقم الطلب الرئيسي    
        /// في حال تم التحويل جلب الموضوع والمستودع عن طريق تركيب من موضوعي الطلبين بنفس نمط التحويل للطلبيات
        /// يجري استدعاء هذه البيانات من قائمة .. الملخص
        /// </summary>
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                var entities = _appService.GetById(id);
                return GetOk(entities);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// المالية - اتمام طلب مشتريات
        /// الوصف : تعديل وحفظ طلب مشتريات في المالية
        /// </summary>
        [DALTATOAuthorizationAction]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, WfPurchasesRequestSaveDto value)
        {
            // Stamps the caller and action time as modification audit, whereas Post stamps insert
            // audit.
            value.SetEditAuditProperties(CreateModifyDto.CreateFactory(ActionBy, ActionDate, CreateModifyDto.FillOptions.ModifiedRecord));
            try
            {
                // Log and mail settings go on the service before Edit runs, so the edit carries
                // this request's IP, user, menu and mail flags.
                _appService.LogData = HeaderData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);

                _appService.SendMailData = HeaderData.SendMailData(IsSendMail, IsGeneralPassword);
                // The id in the route overrides any MasterRequestCode in the body, so the record
                // edited is always the one named in the URL.
                value.MasterRequestCode = id;
                //بالنسبة لعمليات الاضافة  والتعديل من الموبايل او من التطبيق المكتبي
                //لانه هناك زر منفس لكل من الاضافة والتعديل + لان النوع المعلومة التي سترجع من الموبايل نوعها النص 
                //لذلك يجب ان يكون لدينا تمييز لكل من الحالتين
                value.IsFromMobile = IsFromMobile;

                var emplyeesToSave = new List<Models.Workflow.EmployeeDto>();
                // Edit assigns its own list through the out parameter, which replaces the empty
                // one created above. The response is a plain OK status whatever that list holds.
                _appService.Edit(value, out emplyeesToSave);
                return GetOk(HttpStatusCode.OK);

            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }


        /// <summary>
        /// المالية - حفظ طلب مشتريات جديد
        /// الوصف : اضافة و حفظ طلب مشتريات جديد في المالية
        /// </summary>
        [DALTATOAuthorizationAction]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] WfPurchasesRequestSaveDto value)
        {
            value.SetAuditProperties(CreateModifyDto.CreateFactory(ActionBy, ActionDate, CreateModifyDto.FillOptions.InsertRecord), false);
            try
            {
                _appService.LogData = HeaderData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);

                _appService.SendMailData = HeaderData.SendMailData(IsSendMail, IsGeneralPassword);

                // This is the same mobile flag as in Put, so the service can tell saves from the
                // mobile app apart from desktop ones.
                value.IsFromMobile = IsFromMobile;
                var emplyeesToSave = new List<Models.Workflow.EmployeeDto>();
                _appService.Add(value, out emplyeesToSave);
                return GetOk(HttpStatusCode.OK);

            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// المالية - حذف طلب مشتريات جديد
        /// <br />
        /// الوصف : حذف طلب مشتريات بواسطة رقم الطلب في المالية
        /// </summary>
        [DALTATOAuthorizationAction]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = HeaderData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);

                _appService.SendMailData = HeaderData.SendMailData(IsSendMail, IsGeneralPassword);
                // Remove receives the caller as well as the id, alongside the audit data set just
                // above.
                _appService.Remove(id, ActionBy);
                return GetOk(HttpStatusCode.OK);

            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        #endregion


        #region Additional

        /// <summary>
        /// 
        /// الوصف : استرجاع جميع بيانات طلبات المشتريات التي لم  يتم اختيارها من ادارة التفاوض ولا ترتبط مع مشتريات 
        /// </summary>
        [HttpGet]
        [Route("GetNotConslidatedPurchasesRequests")]
        public async Task<IActionResult> GetNotConslidatedPurchasesRequests(int? conslidatedPurchasesRequestCode)
        {
            try
            {
                // When the query value is absent it arrives as null and is handed on unchanged.
                var entities = _appService.GetNotConslidatedPurchasesRequests(conslidatedPurchasesRequestCode);
                return GetOk(entities);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// استرجاع الملخص تفصيل الاصناف والكميات لطلبات المشتريات
        /// <br />
        /// الوصف : استرجاع قائمة بتجميع للاصناف والكميات في طلبات المشتريات بواسطة ارقام طلبات المشتريات.
        /// </summary>
        [HttpGet]
        [Route("GetSummaryDetailsOfPurchasesRequests")]
        public async Task<IActionResult> GetSummaryDetailsOfPurchasesRequests(string purchasesRequestCodes)
        {
            try
            {
                // Splits a comma list of request codes and trims each one, e.g. "12, 15,20" gives
                // [12, 15, 20]. A null string, an empty entry as in "12,,15", or a code outside
                // int range throws before the service is called, and the catch turns it into the
                // error response.
                var entities = _appService.GetSummaryDetailsOfPurchasesRequests(purchasesRequestCodes.Split(',').Select(p => Convert.ToInt32(p.Trim())).ToList());
                return GetOk(entities);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        #endregion//Additional

    }
}
