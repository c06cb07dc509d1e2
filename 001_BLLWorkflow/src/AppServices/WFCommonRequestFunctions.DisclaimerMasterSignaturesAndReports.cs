/*
 * Builds localized signature lists for disclaimer, overtime and master workflow requests, formats
 * dates, works out the year and month for vacation balances, and fetches rendered Crystal reports
 * over HTTP. The signature methods share one pattern: load the signature rows through _unitOfWork,
 * read the DisplayUserName flag for the request type from WF_RequestType, and load all positions
 * once. Each row then gets its display name, approval status text, position name and image
 * according to the current language and, in two of them, the WFWorkedAzure setting. For reports,
 * GetCrystalReportRequest builds the model, CreateHttpRequest wraps it, and
 * GenerateCrystalReportAsync sends it and returns the bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using AutoMapper;
using BLL.Workflow.Helper;
using DAL.Workflow;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.Resource;
using Newtonsoft.Json;
using DALTATO.Dapper;
using DALTATO.Exceptions;
using WFConfigurationsKeys = BLL.Workflow.Helper.SystemConfigParams;

namespace BLL.Workflow.AppServices
{
    public partial class WFCommonRequestFunctions
    {
        /// <summary>
        /// Returns the signatures of a resignation or combined-vacation disclaimer request, sorted
        /// by step number, with names, status text, position and image filled in for the current
        /// language.
        /// </summary>
        public async Task<List<DisclaimerSignatureDto>> GetCommonDisclaimerRequestSignatures(int requestCode)
        {
            // DisplayUserName flag of the request type; 0 shows the employee's own name when the
            // signer has an employee record, and any other value shows the security user's name.
            byte displayUserName;
            var disclaimerRequestSignaturelist = new List<DisclaimerSignatureDto>();
            /// Get All signatures of the disclaim request
            var disclaimerRequestSignature = _unitOfWork.DisclaimerRequestSignatureRepo.GetDisclaimerRequestSignatures(requestCode);
            // A request with no signatures returns an empty list before any configuration or name
            // lookups run.
            if (disclaimerRequestSignature.Count == 0)
            {
                return new List<DisclaimerSignatureDto>();
            }
            disclaimerRequestSignaturelist = _mapper.Map<List<DisclaimerSignatureDto>>(disclaimerRequestSignature);
            //get request type Id 
            var requestTypeId = disclaimerRequestSignature.FirstOrDefault().RequestTypeId;
            var employeeName = string.Empty;
            if (requestTypeId == (int)RequestType.Resignation)
            {
                //get request type displayusername
                displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, $"SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={(int)RequestType.Resignation}", null).FirstOrDefault();

                // Get Employee Name 
                employeeName = _unitOfWork.ResignationRequestRepo.GetEmployeeName(requestCode,
                    ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Ar);
            }
            else
            {
                //get request type displayusername
                displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, $"SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={(int)RequestType.CombinedVacations}", null).FirstOrDefault();

                // Get Employee Name 
                employeeName = _unitOfWork.CombinedVacationRequestRepo.GetEmployeeName(requestCode,
                    ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Ar);
            }
            // WFWorkedAzure chooses between Azure-hosted user images and locally resolved images.
            var configWorkedAzure = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(WFConfigurationsKeys.WFWorkedAzure));
            var _isAzureWorked = Convert.ToBoolean(configWorkedAzure);
            // Get all positions
            var PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();
            await disclaimerRequestSignaturelist.ForEachAsync(async x =>
            {
                // Signers with no employee record get no image, image path or position name; they
                // still get a user name and status.
                if (x.SecurityUserNavigation.EmployeeCodeNavigation != null)
                {
                    // Images are keyed by the employee guide, falling back to the employee code
                    // when the guide is null or empty.
                    var employeeGuide = !string.IsNullOrEmpty(x.SecurityUserNavigation.EmployeeCodeNavigation.EmployeeGuide)
                   ? x.SecurityUserNavigation.EmployeeCodeNavigation.EmployeeGuide
                   : x.SecurityUserNavigation.EmployeeCode.ToString();
                    x.SecurityUserNavigation.UserImage = _isAzureWorked ? await GetImagesUserAzure(x.SecurityUserNavigation.EmployeeCode.ToString()) : GetImagesUserNotAzure(employeeGuide.ToString());
                    string imagePath = string.Empty;        
                    // Outside Azure, GetImagePathUser also returns the file path through
                    // imagePath, which is copied to ImagePath. Under Azure, imagePath stays empty.
                    x.SecurityUserNavigation.UserImage = _isAzureWorked ? await GetImagesUserAzure(employeeGuide.ToString()) : GetImagePathUser(employeeGuide.ToString(), x.SecurityUserNavigation.EmployeeCodeNavigation.Sex, out imagePath);
                    x.ImagePath = imagePath;
                    // A PositionCode absent from PositionList leaves PositionName null.
                    x.PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Ar ? PositionList.FirstOrDefault(c => c.PositionCode == x.SecurityUserNavigation.EmployeeCodeNavigation.PositionCode)?.ArabicName :
                    PositionList.FirstOrDefault(c => c.PositionCode == x.SecurityUserNavigation.EmployeeCodeNavigation.PositionCode)?.Name;
                }
                // Produces "UserName - DisplayName". For example, with the flag 0 and an employee
                // record, user "ab12" in Arabic mode becomes "ab12 - " followed by the employee's
                // Arabic_Name.
                x.UserName = x.SecurityUserNavigation.UserName +" - "+ (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Ar ? displayUserName == 0 && x.SecurityUserNavigation.EmployeeCodeNavigation != null ? x.SecurityUserNavigation.EmployeeCodeNavigation.Arabic_Name : x.SecurityUserNavigation.Arabic_Name :
                    displayUserName == 0 && x.SecurityUserNavigation.EmployeeCodeNavigation != null ? x.SecurityUserNavigation.EmployeeCodeNavigation.Name : x.SecurityUserNavigation.Name);
                // Approval text comes from the request status in the current language, and its
                // numeric id is copied as an int.
                x.ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Ar ? x.WFRequestStatusNavigation.RequestStatusName : x.WFRequestStatusNavigation.RequestStatusNameEn;
                x.RequestStatusId =(int) x.WFRequestStatusNavigation.RequestStatusId;
                // Every row gets the same requester name, resolved once before the loop.
                x.EmployeeName = employeeName;
            }
            );
            if (disclaimerRequestSignaturelist == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            // Rows are returned in ascending StepNumber order, regardless of the order the
            // repository returned them in.
            return disclaimerRequestSignaturelist.OrderBy(p =>
            {
                return p.StepNumber;
            }).ToList();
        }
        /// <summary>
        /// Projects the signatures of an overtime request into detail DTOs, using the
        /// OverTimeRequest type's DisplayUserName flag for every row.
        /// </summary>
        public async Task<List<OverTimeSymphonyRequestSignatureDetailDto>> GetAllSignaturesByOverTimeRequestId(long id)
        {
            var displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, $"SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={(int)RequestType.OverTimeRequest}", null).FirstOrDefault();
            var sign = await _unitOfWork.OverTimeSymphonyRequestRepo.GetAllSignaturesByOverTimeRequestId(id);
            // Get all positions
            var PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();

            return sign.Select(p =>
            {
                // Stays empty for signers without an employee record, so their DTO gets an empty
                // ImagePath.
                var imagePath = String.Empty;
                if (p.SecurityUser.EmployeeCodeNavigation != null)
                {
                    var employeeGuide = !string.IsNullOrEmpty(p.SecurityUser.EmployeeCodeNavigation.EmployeeGuide)
                    ? p.SecurityUser.EmployeeCodeNavigation.EmployeeGuide
                    : p.SecurityUser.EmployeeCode.ToString();
                    // Only the out parameter imagePath is used for the DTO; no image data is
                    // stored on this path.
                    var userImg =  GetImagePathUser(employeeGuide.ToString(), p.SecurityUser.EmployeeCodeNavigation.Sex,out imagePath);
                }
                return new OverTimeSymphonyRequestSignatureDetailDto
                {
                    UserName = p.SecurityUser.UserName + " - " + (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Ar ? displayUserName == 0 && p.SecurityUser.EmployeeCodeNavigation != null ? p.SecurityUser.EmployeeCodeNavigation.ArabicName : p.SecurityUser.Arabic_Name
                    : displayUserName == 0 && p.SecurityUser.EmployeeCodeNavigation != null ? p.SecurityUser.EmployeeCodeNavigation.Name : p.SecurityUser.Name),
                    EmployeeName = p.OverTimeSymphonyRequestnavigation.EmployeeId +" - "+ (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Ar ?
                    p.OverTimeSymphonyRequestnavigation.EmployeeCodeNavigation?.ArabicName :
                    p.OverTimeSymphonyRequestnavigation.EmployeeCodeNavigation?.Name),
                    ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Ar
                    ? p.WfRequestStatus.RequestStatusName : p.WfRequestStatus.RequestStatusNameEn,
                    SignatureDate = p.SignatureDate,
                    SignatureDateHijri = p.SignatureDateHijri,
                    SignatureTime = p.SignatureTime,
                    SignatureComment = p.SignatureComment,
                    Email = p.OverTimeSymphonyRequestnavigation.EmployeeCodeNavigation?.EMail,
                    RequestStatusId = (int)p.WfRequestStatus.RequestStatusId,
                    PositionName = p.SecurityUser.EmployeeCodeNavigation != null ? (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Ar ? PositionList.FirstOrDefault(c => c.PositionCode == p.SecurityUser.EmployeeCodeNavigation.PositionCode)?.ArabicName :
                    PositionList.FirstOrDefault(c => c.PositionCode == p.SecurityUser.EmployeeCodeNavigation.PositionCode)?.Name) : string.Empty,
                    ImagePath =imagePath,
                };
            }).ToList();

        }

        /// <summary>
        /// Returns the signatures of a master request with display names, status, position and
        /// image. isMobile selects which local image lookup is used when Azure images are off.
        /// </summary>
        public async Task<List<WfMasterRequestsSignatureDto>> GetMasterRequestsSignatures(int id, bool isMobile)
        {   
            /// Get All Master request signatures
            var masterRequestSignature = _unitOfWork.MasterRequestRepo.GetMasterRequestsSignatures(id);
            // No signatures means no request type can be read, so an empty list is returned at
            // once.
            if (masterRequestSignature.Count == 0)
            {
                return new List<WfMasterRequestsSignatureDto>();
            }
            //get request type Id 
            var requestTypeId = masterRequestSignature[0].MasterRequestCodeNavigation.RequestTypeCode;
            var configWorkedAzure = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(WFConfigurationsKeys.WFWorkedAzure));
            var _isAzureWorked = Convert.ToBoolean(configWorkedAzure);
            //get request type displayusername
            var displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, $"SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={requestTypeId}", null).FirstOrDefault();
            var isAR = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Ar;
            var result = _mapper.Map<List<WfMasterRequestsSignatureDto>>(masterRequestSignature);
            // Get all positions
            var PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();
            // The requester's code and name come from the first signature and are shared by every
            // row.
            var employeeCode = masterRequestSignature.Select(p =>p.MasterRequestCodeNavigation.EmployeeCode).FirstOrDefault();
            var employeeName = masterRequestSignature.Select(p => {
                return ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Ar ? p.MasterRequestCodeNavigation.EmployeeCodeNavigation?.ArabicName : p.MasterRequestCodeNavigation.EmployeeCodeNavigation?.Name;
            }).FirstOrDefault();

            await result.ForEachAsync(async x =>
            {
                var displayName = string.Empty;
                // This test differs from the disclaimer and overtime methods. Here only the value
                // 1 forces the security user's name, so a flag of 2 picks the employee's name when
                // a record exists, whereas there it would pick the user's name.
                if (displayUserName == 1 || x.UserCodeNavigation.EmployeeCodeNavigation == null)
                {
                    displayName = isAR ? x.UserCodeNavigation.Arabic_Name : x.UserCodeNavigation.Name;
                }
                else
                {
                    displayName = isAR ? x.UserCodeNavigation.EmployeeCodeNavigation.Arabic_Name : x.UserCodeNavigation.EmployeeCodeNavigation.Name;
                }
                if (x.UserCodeNavigation.EmployeeCodeNavigation != null)
                {
                    
                    string imagePath = String.Empty;
                    
                    var employeeGuide = !string.IsNullOrEmpty(x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide)
    ? x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide
    : x.UserCodeNavigation.EmployeeCode.ToString();
                    // On mobile, GetImagesUserNotAzure is used and no path is produced, so
                    // ImagePath stays empty. Other clients use GetImagePathUser, which also
                    // supplies the path.
                    if (isMobile)
                    {
                        // With Azure images, both branches look up by EmployeeCode rather than by
                        // the guide, and ImagePath stays empty.
                        x.UserCodeNavigation.UserImage = _isAzureWorked ? await GetImagesUserAzure(x.UserCodeNavigation.EmployeeCode.ToString()) : GetImagesUserNotAzure(employeeGuide.ToString());
                    }
                    else
                    {
                        x.UserCodeNavigation.UserImage = _isAzureWorked ? await GetImagesUserAzure(x.UserCodeNavigation.EmployeeCode.ToString()) : GetImagePathUser(employeeGuide.ToString(), x.UserCodeNavigation.EmployeeCodeNavigation.Sex, out imagePath);
                    }

                    x.ImagePath = imagePath;
                    x.PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Ar ? PositionList.FirstOrDefault(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode)?.ArabicName :
                    PositionList.FirstOrDefault(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode)?.Name;
                }
                // Produces "code _ name", for example 1024 and a name giving "1024 _ " followed by
                // the name. A null employee code leaves only the name.
                x.EmployeeName = (employeeCode.HasValue ? employeeCode.ToString() + " _ " : string.Empty) + employeeName;
                x.RequestStatusId = (int)x.WfRequestStatus.RequestStatusId;
                x.ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Ar ? x.WfRequestStatus.RequestStatusName : x.WfRequestStatus.RequestStatusNameEn;
                x.UserName = x.UserCodeNavigation.UserName +" - "+ displayName;
            }
            );
            return result != null ? result : new List<WfMasterRequestsSignatureDto>();
        }
        
        /// <summary>
        /// Builds the report model from the current branch connection and from the acting user's
        /// username and employee lists. QueryString is not set here, so the caller sets it before
        /// sending.
        /// </summary>
        public CrystalReportRequest GetCrystalReportRequest(int actionBy, int employeeId)
        {
            return new CrystalReportRequest
            {
                Model = new CrystalReportModel
                {
                    BranchNameAr = ApplicationContext.ConnectionManager.Branch.Arabic_Name,
                    BranchDatabaseName = ApplicationContext.ConnectionManager.dbName,
                    UserName = _unitOfWork.SecurityUserRepo.GetById(actionBy).UserName,
                    PayrollServerName = ApplicationContext.ConnectionManager.Branch.PayrollServerName,
                    PayrollDataBaseName = ApplicationContext.ConnectionManager.Branch.PayrollDataBaseName,
                    BranchConnectionString = ApplicationContext.ConnectionManager.BranchConnectionString,
                    BranchServerName = ApplicationContext.ConnectionManager.dbServer,
                    ErpPhysicalPath = ApplicationContext.AppConfiguration.ErpPhysicalPath,
                    EmployeeCode = employeeId,
                    UserEmployees = _unitOfWork.SecurityUserRepo.GetEmployeesWithUserID(actionBy).ToList(),
                    UserEmployeesFullOption = _unitOfWork.WfCommenRepo.GetEmployeesFullOptionByUserCode(actionBy).Select(x=> x.EmployeeCode).ToList()
                }
            };
        }
        /// <summary>
        /// Wraps a report request in a POST to the configured CrystalReportUrl plus
        /// "/Login/PrintCrystalReport". The current database server, database name, client, branch
        /// and culture are passed as headers.
        /// </summary>
        private HttpRequestMessage CreateHttpRequest(CrystalReportRequest reportRequest)
        {
            var url = ApplicationContext.AppConfiguration.CrystalReportUrl;
            var request = new HttpRequestMessage(HttpMethod.Post, url + "/Login/PrintCrystalReport")
            {
                Headers =
                {
                    {"dbserver", ApplicationContext.ConnectionManager.dbServer},
                    {"dbname", ApplicationContext.ConnectionManager.dbName}
                }
            };
            request.Headers.Add("ClientCode", ApplicationContext.ConnectionManager.ClientCode.ToString());
            request.Headers.Add("BranchId", ApplicationContext.ConnectionManager.BranchId.ToString());
            request.Headers.Add("Culture", ApplicationContext.AppConfiguration.CurrentLanguage.ToString());
            // The body pairs the report query string with the model as indented JSON, sent as
            // UTF-8 with an application/json content type.
            var str = JsonConvert.SerializeObject(new { ReportQueryString = reportRequest.QueryString, Model = reportRequest.Model }, Formatting.Indented);
            request.Content = new StringContent(str, Encoding.UTF8, "application/json");
            return request;
        }
        /// <summary>
        /// Returns the rendered report bytes, or null when the call throws or the status code is
        /// not a success; the exception is discarded, so callers must check for null.
        /// </summary>
        public async Task<byte[]> GenerateCrystalReportAsync(CrystalReportRequest reportRequest)
        {
            try
            {
                var httpClient = new HttpClient();
                var request = CreateHttpRequest(reportRequest);
                // ResponseHeadersRead lets SendAsync return once the headers arrive, and the body
                // is read afterwards by ReadAsByteArrayAsync.
                var response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsByteArrayAsync();
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
        /// <summary>
        /// Formats a date as yyyy-MM-dd, appending " - " and the Hijri date when the
        /// WFShowHijriDate setting is on.
        /// </summary>
        public string FormatDate(DateTime? gregorian, string hijri)
        {
            // The setting is read on every call, before the null check. A missing row yields false
            // through FirstOrDefault, which means Gregorian only.
            bool ShowHijriDate = DapperDataLayer.Query<bool>(ApplicationContext.ConnectionManager.BranchConnectionString, "select ConfigValue from ConfigParameter  where ConfigKey='WFShowHijriDate'", null).FirstOrDefault();

            // A null Gregorian date returns an empty string even when a Hijri string was passed.
            if (!gregorian.HasValue)
                return string.Empty;

            var formattedgregorian = gregorian.Value.ToString("yyyy-MM-dd");

            if (!ShowHijriDate)
            {
                return formattedgregorian;
            }

            // A supplied Hijri string is used as given; only a null or empty one is computed from
            // the Gregorian date.
            var hijrivalue = string.IsNullOrEmpty(hijri) ? DateUtilities.ConvertDateToHijri(gregorian.Value,0) : hijri;
            return formattedgregorian + " - " + hijrivalue;
        }
        /// <summary>
        /// Works out the balance year and month for a date. With
        /// Wf_DisplayVacationsBalanceDependsOnStartEndPeriod on, it uses WFStartPeriodTransaction
        /// as the day each period starts; otherwise it uses the Gregorian or Hijri calendar month.
        /// </summary>
        public void GetYearMonthFromDate(bool isHijri, DateTime gregorianDate, string dateHijri, out int year, out int month)
        {
            year = 0;
            month = 0;
            var Wf_DisplayVacationsBalanceDependsOnStartEndPeriod
                = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(WFConfigurationsKeys.Wf_DisplayVacationsBalanceDependsOnStartEndPeriod)));
            if (Wf_DisplayVacationsBalanceDependsOnStartEndPeriod)
            {
                //Get Start Period Transaction
                var StartPeriodTransaction = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(WFConfigurationsKeys.WFStartPeriodTransaction)));
                var formatedDate = new DateTime();
                // On or after the start day, the date belongs to the period ending one day before
                // the same start day next month. For example, day 20 of month 3 with start 15
                // gives day 15 of month 3, then day 14 of month 4, so month is 4. Month 12 rolls
                // to month 1 of the next year.
                if (gregorianDate.Day >= StartPeriodTransaction)
                {
                    // A start day of 0 or less passes the day comparison but makes the DateTime
                    // constructor throw ArgumentOutOfRangeException.
                    var date = new DateTime(gregorianDate.Year, gregorianDate.Month, StartPeriodTransaction);
                    formatedDate = date.AddMonths(1).AddDays(-1);
                    year = formatedDate.Year;
                    month = formatedDate.Month;
                    return;
                }
                // Before the start day, the date stays in its own calendar month and year.
                formatedDate = new DateTime(gregorianDate.Year, gregorianDate.Month, 1);
                year = formatedDate.Year;
                month = formatedDate.Month;
            }
            else
            {
                // Assumes a yyyy/MM/dd Hijri string: the year is the first four characters. A null
                // string throws here, but only when isHijri is true.
                year = isHijri ? Convert.ToInt32(dateHijri.Substring(0, 4)) : gregorianDate.Year;
                // The month is read from index 5 up to the last slash, so one- and two-digit
                // months both parse.
                month = isHijri ? Convert.ToInt32(dateHijri.Substring(5, dateHijri.LastIndexOf("/", StringComparison.Ordinal) - 5)) : gregorianDate.Month;
            }
        }
    }
}
