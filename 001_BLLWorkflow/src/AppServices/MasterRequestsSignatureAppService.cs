/*
 * Reads workflow requests and their signature steps, cancels approved requests by adding a linked
 * cancel request, and records a signer's decision on one step. Saving a signature runs its checks
 * first. It then hands the signature to the master-request repository, which returns the next
 * signer's user code and signature id. Next it moves the signer's uploaded files, applies per-type
 * edits on approval and commits. After the commit it re-reads the request for payroll sync,
 * finger-area sync, report archiving and mail and mobile notices. Cancelling and re-signing both
 * rebuild a signature chain through the base class's SaveRequestSignatures variants, followed by
 * one Commit. All persistence goes through the shared IUnitOfWork, apart from a few raw SQL calls
 * on the branch connection.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Entities.Helpdesk;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories;
using DAL.Workflow.IRepositories.RecruitRequests;
using DAL.Workflow.Models;
using Dapper;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.AttendanceRequests.Dto;
using Models.Workflow.AttendanceRequests.Resource;
using Models.Workflow.FinancialRequests.Dto;
using Models.Workflow.FinancialRequests.Resource;
using Models.Workflow.GeneralRequests.Dto;
using Models.Workflow.Helpdesk;
using Models.Workflow.RecruitRequests.Dto;
using Models.Workflow.Resource;
using Newtonsoft.Json;
using RestSharp;
using SharedKernel.Global.Entities;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Tafqit;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Threading.Tasks;
using DALTATO.Dapper;
using System.Linq;
using System.IO;
using System.Text;

namespace BLL.Workflow.AppServices
{
    public class MasterRequestsSignatureAppService : MasterRequestsAppService , IMasterRequestsSignatureAppService
    {

        /// <summary>
        /// Copies of the same mapper and unit of work handed to the base constructor; every method
        /// in this class reads data through these fields.
        /// </summary>
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// The razor template engine is forwarded to the base class only; nothing in this class
        /// uses it directly.
        /// </summary>
        public MasterRequestsSignatureAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }



        /// <summary>
        /// Read-only lookup: it sets no LogData and commits nothing, unlike the write methods
        /// further down.
        /// </summary>
        public WfMasterRequestDto GetRequestById(int masterRequestCode)
        {
            return _mapper.Map<WfMasterRequestDto>(_unitOfWork.MasterRequestRepo.GetById(masterRequestCode));
        }

        /// <summary>
        /// ValidateSaveSignature calls this to read the stored Turn and UserCode of the step being
        /// signed, so it must return the persisted signature and not the caller's DTO.
        /// </summary>
        public WfMasterRequestsSignatureDto GetSignatureById(int masterRequestSignatureCode)
        {
            return _mapper.Map<WfMasterRequestsSignatureDto>(_unitOfWork.MasterRequestRepo.GetSignatureById(masterRequestSignatureCode));
        }

        /// <summary>
        /// The search DTO is mapped to the repository's RequestSearchModel. The same mapping feeds
        /// GetRequestHistoryForEmployee's fallback path, so both methods filter in the same way.
        /// </summary>
        public List<WfMasterRequestDto> GetRequestHistory(Models.Workflow.RequestSearchDto requestSearchDto)
        {
            RequestSearchModel requestSearchModel = _mapper.Map<RequestSearchModel>(requestSearchDto);
            return _mapper.Map<List<WfMasterRequestDto>>(_unitOfWork.MasterRequestRepo.GetRequestHistory(requestSearchModel));

        }
        /// <summary>
        /// Loads a single WF_RequestStatus row by id through a parameterised query and returns the
        /// first match, or null when no row has that id. Every call is a separate database round
        /// trip.
        /// </summary>
        private WfRequestStatus GetRequestStatusNavigation(int departmentApproval)
        {
            var data = DapperDataLayer.Query<WfRequestStatus>(ApplicationContext.ConnectionManager.BranchConnectionString, "Select * from WF_RequestStatus where RequestStatusId=@RequestStatusId", new Dictionary<string, object> { { "RequestStatusId", departmentApproval } });
            return data.FirstOrDefault();
        }
        /// <summary>
        /// Builds an employee's request history with one of two paths. Request type codes 62 and 63
        /// are read straight from WF_ClientMasterRequests with hand-built SQL. Every other type
        /// goes through the repository's GetRequestHistory. Both paths return code, date, approval
        /// value and a status name in the current UI language.
        /// </summary>
        public List<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(Models.Workflow.RequestSearchDto requestSearchDto)
        {

            if (requestSearchDto.SrchRequestType == 62 || requestSearchDto.SrchRequestType == 63)
            {
                StringBuilder sqlQuery = new StringBuilder();
                var parameters = new Dictionary<string, object>();
                // The base query always filters on request type. Each optional condition below is
                // appended with its own parameter, so no user value is ever spliced into the SQL
                // text.
                sqlQuery.AppendLine("SELECT EmployeeCode,RequestDate,DepartmentApproval from WF_ClientMasterRequests where RequestTypeCode=@RequestTypeCode");
                parameters.Add("RequestTypeCode", requestSearchDto.SrchRequestType);
                if (requestSearchDto.SrchRequestFromDate.HasValue)
                {
                    // Both sides are reduced to a date, which makes the bounds inclusive by day. A
                    // from-date of 15:30 becomes midnight through .Date, and CONVERT(DATE,
                    // RequestDate) drops the stored time, so a request made at 09:00 on that day
                    // still matches.
                    sqlQuery.AppendLine(" and CONVERT(DATE, RequestDate) >=@RequestFromDate");
                    parameters.Add("RequestFromDate", requestSearchDto.SrchRequestFromDate.Value.Date);
                }
                if (requestSearchDto.SrchRequestToDate.HasValue)
                {
                    sqlQuery.AppendLine(" and CONVERT(DATE, RequestDate) <=@RequestToDate");
                    parameters.Add("RequestToDate", requestSearchDto.SrchRequestToDate.Value.Date);
                }
                // The employee filter is always applied. A null SrchEmployeeId is sent as a
                // parameter as it stands, and the SQL comparison with it then matches no row.
                sqlQuery.AppendLine(" and EmployeeCode =@EmployeeCode");
                parameters.Add("EmployeeCode", requestSearchDto.SrchEmployeeId);

                // Without a status filter, every row except those with DepartmentApproval 0 is
                // returned. With a filter, only rows with exactly that value are returned.
                if (!requestSearchDto.SrchRequestStatus.HasValue)
                {
                    sqlQuery.AppendLine(" and DepartmentApproval != 0 ");
                }
                else
                {
                    sqlQuery.AppendLine(" and DepartmentApproval = @DepartmentApproval ");
                    parameters.Add("DepartmentApproval", requestSearchDto.SrchRequestStatus);
                }

                var data = DapperDataLayer.Query<EmployeeRequestHistoryDto>(ApplicationContext.ConnectionManager.BranchConnectionString, sqlQuery.ToString(), parameters);

                var result = data.ToList();
                // The status name is looked up per row with GetRequestStatusNavigation. The
                // conditional runs only one branch, so N rows cost N extra queries. Arabic uses
                // RequestStatusName, and any other language uses RequestStatusNameEn.
                result.ForEach(x => x.DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? GetRequestStatusNavigation(x.DepartmentApproval).RequestStatusName : GetRequestStatusNavigation(x.DepartmentApproval).RequestStatusNameEn);
                return result;
            }

            // Fallback path: RequestDate.Value requires every returned request to have a date, and
            // the status name is read from the WfRequestStatus navigation the repository loads
            // with each request.
            RequestSearchModel requestSearchModel = _mapper.Map<RequestSearchModel>(requestSearchDto);
            return _unitOfWork.MasterRequestRepo.GetRequestHistory(requestSearchModel).Select(p => new EmployeeRequestHistoryDto()
            {
                EmployeeCode = p.EmployeeCode,
                RequestDate = p.RequestDate.Value,
                DepartmentApproval = p.DepartmentApproval,
                DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WfRequestStatus.RequestStatusName : p.WfRequestStatus.RequestStatusNameEn,
            }).ToList();
        }

        /// <summary>
        /// Returns one page of signatures for the searched user. It throws when the page is empty.
        /// It moves a cancel request's details off its parent onto itself, and for helpdesk
        /// searches it refreshes each row's work-item status before returning.
        /// </summary>
        public PagingResult<WfMasterRequestsSignatureDto> GetRequestSignaturesByUser(Models.Workflow.RequestSearchDto searchDto)
        {
            RequestSearchModel searchModel = _mapper.Map<RequestSearchModel>(searchDto);
            PagingResult<WfMasterRequestsSignature> entities = _unitOfWork.MasterRequestRepo.GetPagingMasterRequestSignaturesByUser(searchModel);

            // An empty result is reported as NotExistException and not as an empty page, so
            // callers must handle the exception for "no signatures".
            if (entities.Count == 0)
                throw new NotExistException(ValidationMessageRes.MsgRequestSignaturesNotExist);

            PagingResult<WfMasterRequestsSignatureDto> pagingResult = _mapper.Map<PagingResult<WfMasterRequestsSignatureDto>>(entities);

            // This must run before the helpdesk loop. That loop reads HelpdeskRequestNavigation
            // from each row's MasterRequestCodeNavigation, and for a cancel request that
            // navigation is filled in only by this step, when the search gives a non-zero main
            // type.
            UpdateSearchCancelRequestSigBusiness(searchDto, pagingResult);


            // Only helpdesk searches get the refresh. Each row reloads its helpdesk request. When
            // a work item id exists, the current external status is fetched and mapped to a
            // helpdesk status code, and stored data is updated only when that code differs from
            // the saved one.
            if (searchDto.SrchRequestType == (int)RequestType.HelpdeskRequest)
            {
                pagingResult.Items.ForEach(p =>
                {
                    var masterRequestEntity = _unitOfWork.HelpdeskRequestRepo.GetById(p.MasterRequestCode);
                    var helpdeskRequestEntity = masterRequestEntity.HelpdeskRequestNavigation;
                    var appModule = _unitOfWork.WfCommenRepo.GetAppModuleById(p.MasterRequestCodeNavigation.HelpdeskRequestNavigation.AppModuleCode);
                    if (helpdeskRequestEntity.AzureDevOpsWorkItemId.HasValue)
                    {
                        WorkItemStatus workItemStatus;
                        // List.ForEach takes a synchronous lambda, so the async status call is
                        // waited on here. Each row with a work item therefore costs one blocking
                        // external call while the page is being built.
                        workItemStatus = GetWorkItemStatusAsync(helpdeskRequestEntity.AzureDevOpsWorkItemId.Value).GetAwaiter().GetResult();
                        int status = HelpdeskRequestMapWorkItemStatusToHelpdeskStatusEnum(workItemStatus.Status);
                        if (status != helpdeskRequestEntity.HelpdeskStatusCode)
                        {
                            // The update stores the new status code, the customer comment from the
                            // work item, and the search's SrchActionDate as its date. These
                            // changes reach the database only through the Commit after the loop.
                            _unitOfWork.HelpdeskRequestRepo.UpdateWorkItemData(helpdeskRequestEntity.MasterRequestCode, status, workItemStatus.CustomerComment, searchDto.SrchActionDate);
                        }
                        p.HelpdeskStatusName = GetHelpdeskStatusName(status);
                        p.HasAzureDevOpsWorkItemId = helpdeskRequestEntity.AzureDevOpsWorkItemId.HasValue;
                        p.HelpdeskStatusCode = helpdeskRequestEntity.HelpdeskStatusCode;
                    }
                    // Type code, type name and module name are filled in for every helpdesk row,
                    // whether or not it has a work item. The module name follows the UI language:
                    // Arabic_Name for Arabic, Name otherwise.
                    p.HelpdeskTypeCode = helpdeskRequestEntity.HelpdeskTypeCode;
                    p.HelpdeskTypeName = GetHelpdeskTypeName(helpdeskRequestEntity.HelpdeskTypeCode);
                    p.HelpdeskAppModuleName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? appModule.Arabic_Name : appModule.Name;
                });
                // One Commit for the whole page saves every status change from the loop together.
                // Non-helpdesk searches never reach a commit in this method.
                _unitOfWork.Commit();
            }


            return pagingResult;
        }
        /// <summary>
        /// For each row whose master request has MainType above 0, the type-specific details are
        /// stored under ParentRequestNavigation. Each case moves them onto the row's own master
        /// request. It first clears the detail's link back to its master, then copies the detail
        /// across, and then drops the parent link, so the returned row has no path back to the
        /// parent.
        /// </summary>
        private void UpdateSearchCancelRequestSigBusiness(Models.Workflow.RequestSearchDto search, PagingResult<Models.Workflow.WfMasterRequestsSignatureDto> pagingResult)
        {
            // Nothing happens when the search gives main type 0 or the page has no items. The
            // switch uses the search's SrchRequestType and not each row's own type, so every
            // selected row is treated as the searched type.
            if (search.SrchMainType != (byte)0 && pagingResult != null && pagingResult.Items != null)
            {
                List<Models.Workflow.WfMasterRequestsSignatureDto> signatures = pagingResult.Items.Where(p => p.MasterRequestCodeNavigation.MainType > 0).ToList();
                foreach (var item in signatures)
                {
                    switch (search.SrchRequestType)
                    {
                        // These types keep no detail under the parent that needs moving, so their
                        // rows are left as loaded.
                        case (int)RequestType.SendingInternalCorrespondence:
                        case (int)RequestType.SendingExternalCorrespondence:
                        case (int)RequestType.IncomingInternalCorrespondence:
                        case (int)RequestType.IncomingExternalCorrespondence:
                        case (int)RequestType.GeneralsComplain:
                        case (int)RequestType.IntroductionDelegate:
                        case (int)RequestType.IncomingCall:
                        case (int)RequestType.ExpenseClaim:
                        case (int)RequestType.ReceivingMedicalSupplies:
                        case (int)RequestType.ReceivingCharger:
                        case (int)RequestType.ReceivingEquipment:
                        case (int)RequestType.ReceivingDocuments:
                        case (int)RequestType.EmployeeRequestsHistory:
                        case (int)RequestType.AvailableAbsenceBalance:
                        case (int)RequestType.EmployeeStatement:
                        case (int)RequestType.InternalCompetitions:
                        case (int)RequestType.ElopementRequest:
                            break;
                        case (int)RequestType.IntroductionLetter:
                            // The order matters: the copy on the next line reads
                            // ParentRequestNavigation, so the parent link can be cleared only
                            // after the detail has been taken from it.
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.IntroductionletterRequest.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.IntroductionletterRequest = item.MasterRequestCodeNavigation.ParentRequestNavigation.IntroductionletterRequest;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.GeneralRequest:
                            // General requests follow the same move. The type navigation and its
                            // category are reassigned from the moved detail so that they stay
                            // attached to the row.
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.GeneralsRequestNavigations.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.GeneralsRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.GeneralsRequestNavigations;
                            item.MasterRequestCodeNavigation.GeneralsRequestNavigations.GeneralRequestTypeCodeNavigation = item.MasterRequestCodeNavigation.ParentRequestNavigation.GeneralsRequestNavigations.GeneralRequestTypeCodeNavigation;
                            item.MasterRequestCodeNavigation.GeneralsRequestNavigations.GeneralRequestTypeCodeNavigation.GeneralRequestTypeCategory = item.MasterRequestCodeNavigation.ParentRequestNavigation.GeneralsRequestNavigations.GeneralRequestTypeCodeNavigation.GeneralRequestTypeCategory;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.VehicleRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.VehiclesRequestNavigations.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.VehiclesRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.VehiclesRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.MaintenanceRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.MaintenancesRequestNavigations.WFMasterRequestsCodeNavigation = null;
                            item.MasterRequestCodeNavigation.MaintenancesRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.MaintenancesRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.BackToWorkRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.BackToWorkRequest.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.BackToWorkRequest = item.MasterRequestCodeNavigation.ParentRequestNavigation.BackToWorkRequest;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.ChangeEmployeeDataRequest:
                            // This detail is a list, so the back-link is cleared on each element
                            // before the whole list is attached to the cancel request.
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.ChangeEmployeeDataRequest.ForEach(p => { p.MasterRequestCodeNavigation = null; });
                            item.MasterRequestCodeNavigation.ChangeEmployeeDataRequest = item.MasterRequestCodeNavigation.ParentRequestNavigation.ChangeEmployeeDataRequest;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.MedicalInquiryRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.MedicalInquiryRequest.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.MedicalInquiryRequest = item.MasterRequestCodeNavigation.ParentRequestNavigation.MedicalInquiryRequest;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.PrintBusinessCardsRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.PrintBusinessCardRequest.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.PrintBusinessCardRequest = item.MasterRequestCodeNavigation.ParentRequestNavigation.PrintBusinessCardRequest;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.ResidenceRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.ResidenceRequestNavigations.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.ResidenceRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.ResidenceRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.BonusesRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.BonusesRequestNavigations.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.BonusesRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.BonusesRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.FinancialPaymentHr:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.FinancialPaymentHrRequestNavigations.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.FinancialPaymentHrRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.FinancialPaymentHrRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.FinancialPaymentHrPdc:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.FinancialPaymentRequestNavigations.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.FinancialPaymentRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.FinancialPaymentRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.NewJobRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.NewJobRequestNavigations.MasterRequestsCodeNavigation = null;
                            item.MasterRequestCodeNavigation.NewJobRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.NewJobRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.HrTransferRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.TransferRequestNavigations.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.TransferRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.TransferRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.EmployeeAssignmentRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.AssignmentRequestNavigations.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.AssignmentRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.AssignmentRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.RenewContractRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.RenewContractRequestNavigations.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.RenewContractRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.RenewContractRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.HousingEmployeeRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.HousingEmployeeRequestNavigations.MasterRequestsCodeNavigation = null;
                            item.MasterRequestCodeNavigation.HousingEmployeeRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.HousingEmployeeRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.SocialCareRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.SocialCareRequestNavigations.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.SocialCareRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.SocialCareRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.TaskForceRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.TaskForceRequestNavigations.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.TaskForceRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.TaskForceRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.MonthlyEffectRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.MonthlyEffectsRequestNavigations.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.MonthlyEffectsRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.MonthlyEffectsRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.HireCandidateRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.WF_HireCandidateRequest.WFMasterRequestsCodeNavigation = null;
                            item.MasterRequestCodeNavigation.WF_HireCandidateRequest = item.MasterRequestCodeNavigation.ParentRequestNavigation.WF_HireCandidateRequest;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.Reimbursement:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.ReimbursementRequest.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.ReimbursementRequest = item.MasterRequestCodeNavigation.ParentRequestNavigation.ReimbursementRequest;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.ManpowerBudgetRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.WF_ManpowerBudgetRequestNavigations.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.WF_ManpowerBudgetRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.WF_ManpowerBudgetRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.TimeSheetRequest:
                            // Same list handling as for changed employee data: each time-sheet
                            // detail loses its back-link, then the list is moved.
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.TimeSheetRequestDetail.ForEach(x => { x.MasterRequestCodeNavigation = null; });
                            item.MasterRequestCodeNavigation.TimeSheetRequestDetail = item.MasterRequestCodeNavigation.ParentRequestNavigation.TimeSheetRequestDetail;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.SalaryAdvanceRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.SalaryAdvanceRequestNavigations.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.SalaryAdvanceRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.SalaryAdvanceRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.JobOfferRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.JobOfferRequest.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.JobOfferRequest = item.MasterRequestCodeNavigation.ParentRequestNavigation.JobOfferRequest;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.RehireEmployeeRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.WF_RehireEmployeeRequestNavigation.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.WF_RehireEmployeeRequestNavigation = item.MasterRequestCodeNavigation.ParentRequestNavigation.WF_RehireEmployeeRequestNavigation;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.TraineeCourseRequest:
                            // Course rows keep their navigation. Instead, MasterRequestCode is set
                            // to 0 on each element, and the list is attached to the cancel request
                            // before the parent link is dropped.
                            item.MasterRequestCodeNavigation.TrainingCourseRequestNavigation = item.MasterRequestCodeNavigation.ParentRequestNavigation.TrainingCourseRequestNavigation;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.TrainingCourseRequestNavigation.ForEach(x => { x.MasterRequestCode = 0; });
                            item.MasterRequestCodeNavigation.TrainingCourseRequestNavigation = item.MasterRequestCodeNavigation.ParentRequestNavigation.TrainingCourseRequestNavigation;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        case (int)RequestType.HealthCertificateRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.HealthCertificateRequestNavigations.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.HealthCertificateRequestNavigations = item.MasterRequestCodeNavigation.ParentRequestNavigation.HealthCertificateRequestNavigations;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        // A helpdesk cancel row gets its HelpdeskRequestNavigation here. The
                        // helpdesk loop in GetRequestSignaturesByUser reads this navigation to
                        // find the app module.
                        case (int)RequestType.HelpdeskRequest:
                            item.MasterRequestCodeNavigation.ParentRequestNavigation.HelpdeskRequestNavigation.MasterRequestCodeNavigation = null;
                            item.MasterRequestCodeNavigation.HelpdeskRequestNavigation = item.MasterRequestCodeNavigation.ParentRequestNavigation.HelpdeskRequestNavigation;
                            item.MasterRequestCodeNavigation.ParentRequestNavigation = null;
                            break;
                        // Types not listed above, including unknown codes, leave the row as loaded
                        // and still linked to its parent.
                        default:
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Sends the mobile notice for a new cancel request. It takes the first signature whose
        /// MasterRequestCode equals the request's own code and reads that signature's step number.
        /// The request's creator is reported as both current user and current employee, with the
        /// CancelRequest template and a Pending status. It needs at least one such signature, since
        /// the signature code is read without a null check.
        /// </summary>
        private void SendFirebaseNotification(WfMasterRequestDto masterRequestDto)
        {
            var signatureId = masterRequestDto.WfMasterRequestsSignatures.FirstOrDefault(x => x.MasterRequestCode == masterRequestDto.MasterRequestCode.GetValueOrDefault()).MasterRequestSignatureCode;
            var stepNumber = _unitOfWork.MasterRequestRepo.GetSignatureStepNumber(signatureId);
            FirebaseNotificationCommenDto firebaseData = new()
            {
                RequestType = masterRequestDto.RequestTypeCode,
                AddBy = masterRequestDto.CreatedBy,
                EmployeeCode = masterRequestDto.EmployeeCode,
                RequestDate = masterRequestDto.RequestDate,
                CurrentUserCode = masterRequestDto.CreatedByNavigation.SecurityUserCode,
                TemplateStatus = (byte)mobileNotificationTypes.CancelRequest,
                CurrentEmployeeDto = GetEmployeeNameByUserId(masterRequestDto.CreatedByNavigation.SecurityUserCode),
                FirebaseRequestDataDto = new()
                {
                    RequestId = masterRequestDto.MasterRequestCode.GetValueOrDefault(),
                    SignatureId = signatureId,
                    StepNumber = stepNumber,
                    RequestType = masterRequestDto.RequestTypeCode,
                    RequestStatus = (byte)mobileRequestStatus.Pending
                }
            };

            // The template is built from the fully populated payload, because
            // GetNotificationTemplate receives firebaseData itself. The payload must be complete
            // before this call.
            firebaseData.MobileNotificationTemplate = GetNotificationTemplate(masterRequestDto, firebaseData);
            SendFirebaseNotificationSig(firebaseData);
        }
        /// <summary>
        /// Cancels an approved main request by inserting a separate cancel request that runs its
        /// own signature chain, and marks the original as cancelled. The mail recipients gathered
        /// while building the chain are returned through lstMailAddresses.
        /// </summary>
        public void CancelRequest(WfMasterRequestDto dto, out List<EmployeeDto> lstMailAddresses)
        {
            // LogData from the base is given to the unit of work before any repository write, so
            // the writes below carry this caller's log data.
            _unitOfWork.LogData = LogData;
            WfMasterRequest masterRequestEntity = _unitOfWork.MasterRequestRepo.GetMasterRequestWithOutSigById(dto.MasterRequestCode.GetValueOrDefault()).FirstOrDefault();
            if (masterRequestEntity == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            // When a cancellation is already tracked for this request, the check below refuses a
            // second one.
            bool exist = _unitOfWork.MasterRequestRepo.TrackCanceledExist(dto.MasterRequestCode.GetValueOrDefault());

            // All four rules must hold: the original is Approved, it is a main request and not
            // itself a cancel request, the caller created it, and it has no prior cancellation.
            // For example, a pending request, a cancel request, or a request created by another
            // user each raises ConflictException.
            if (masterRequestEntity.DepartmentApproval != (byte)departmentApproval.Approved || masterRequestEntity.MainType != (byte)CancelRequestType.MainRequest || masterRequestEntity.CreatedBy != dto.CreatedBy || exist)
            {
                throw new ConflictException(WorkflowCommonRes.MsgCantCancelRequest);
            }

            WfMasterRequest cancelRequest = ResetCancelRequest(dto, masterRequestEntity);
            // ResetCancelRequest has already set both Hijri dates. These lines recompute them only
            // when the caller's strings are empty, and a missing RequestDate converts as the
            // default DateTime. When the caller supplies the strings, they are not copied into the
            // cancel request.
            if (string.IsNullOrEmpty(dto.RequestDateHijri))
                cancelRequest.RequestDateHijri = DateUtilities.ConvertDateToHijri(masterRequestEntity.RequestDate.GetValueOrDefault());
            if (string.IsNullOrEmpty(dto.CreationDateHijri))
                cancelRequest.CreationDateHijri = DateUtilities.ConvertDateToHijri(dto.CreationDate, 0);
            // The caller's DTO may not carry the type. SendMailCancel casts dto.RequestTypeCode to
            // RequestType and passes the DTO to GetEmailTemplate, so it is taken from the stored
            // request here.
            dto.RequestTypeCode = masterRequestEntity.RequestTypeCode;

            // The cancel request is added and the original is marked cancelled before the manpower
            // check. Commit comes only after that check, so a refused manpower cancellation throws
            // before Commit is reached.
            _unitOfWork.MasterRequestRepo.Add(cancelRequest);
            _unitOfWork.MasterRequestRepo.SetBaseRequestCanceled(dto.MasterRequestCode.GetValueOrDefault());
            var managerApproval = false;
            string sectionCode = "";
            // For manpower budget requests, the section code and the section-manager flag are read
            // from the original's details to choose the signature chain below.
            if (cancelRequest.RequestTypeCode == (int)RequestType.ManpowerBudgetRequest)
            {
                var reqManpower = _unitOfWork.ManpowerBudgetRequestRepo.GetById(dto.MasterRequestCode.GetValueOrDefault());
                sectionCode = reqManpower.WF_ManpowerBudgetRequestNavigations.SectionCode;
                managerApproval = reqManpower.WF_ManpowerBudgetRequestNavigations.ApproveSectionManager;
                // A period up to the current month is refused. Checked in May 2024, year 2023 period
                // 8 and year 2024 period 3 are refused, and year 2024 period 6 is allowed.
                if (reqManpower.WF_ManpowerBudgetRequestNavigations.PYear < DateTime.Now.Year || (reqManpower.WF_ManpowerBudgetRequestNavigations.PYear == DateTime.Now.Year && reqManpower.WF_ManpowerBudgetRequestNavigations.Period <= DateTime.Now.Month))
                {
                    throw new ConflictException(WorkflowCommonRes.MsgCantCancelRequest);
                }
            }
            // managerApproval can be true only for manpower budget requests, so the three branches
            // never overlap. Each builder is called with true and fills lstMailAddresses.
            if (cancelRequest.RequestTypeCode == (int)RequestType.RenewContractRequest)
                SaveRenewContractRequestSignatures(cancelRequest, true, out lstMailAddresses);
            else if (managerApproval)
                SaveRequestSignaturesWithSectionMangerApproval(cancelRequest, true, out lstMailAddresses, sectionCode);
            else
                SaveRequestSignatures(cancelRequest, true, out lstMailAddresses);
            // The commit follows every write above, including the signature rows the chosen
            // builder prepared.
            _unitOfWork.Commit();


            // Mail goes out only after the commit succeeds and only when sending is enabled, so
            // recipients are never mailed about a cancellation that failed to save.
            if (SendMailData.IsSendMail)
            {
                SendMailCancel(dto, lstMailAddresses);
            }
            // The saved entity is mapped after Commit. The mobile notice goes only to
            // cancellations marked IsFromMobile, a flag copied from the caller's DTO in
            // ResetCancelRequest.
            var cancelMainRequest = _mapper.Map<WfMasterRequestDto>(cancelRequest);
            if(cancelRequest.IsFromMobile)
            {
                SendFirebaseNotification(cancelMainRequest);
            }
        }
        /// <summary>
        /// Mails the cancellation notice to the gathered recipients with no attachments, then tries
        /// WhatsApp through SendWhatsAppMessage, which applies its own enable checks.
        /// </summary>
        private void SendMailCancel(WfMasterRequestDto dto, List<EmployeeDto> lstMailAddresses)
        {
            // In general-password mode, the recipient list is rewritten with UpdateMailingList
            // using the AlternateReceiveEmail parameter before the template is built.
            if (SendMailData.IsGeneralPassword)
            {
                var alternateReceiveEmail = Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKey.AlternateReceiveEmail)));
                UpdateMailingList(lstMailAddresses, alternateReceiveEmail);
            }
            EmailTemplateDto emailTemplate = GetEmailTemplate(dto, (byte)mobileNotificationTypes.CancelRequest, null, lstMailAddresses);
            MessageService.SendMailWithEmbeddedImagesAsync((RequestType)dto.RequestTypeCode, dto.TrackCode, lstMailAddresses, null, null, emailTemplate.Subject, emailTemplate.Body, dto.MasterRequestCode.GetValueOrDefault(), dto.CreatedBy, SendMailData.IsSendMail);
            SendWhatsAppMessage(dto, emailTemplate, lstMailAddresses, dto.CreatedBy);
        }
        /// <summary>
        /// Builds the unsaved cancel entity. MasterRequestCode 0 makes it a new row, and
        /// CancelRequestNumber holds the original's code. For example, cancelling request 500 gives
        /// a row with CancelRequestNumber 500 and MainType CancelRequest that is Pending and not
        /// Canceled. Its type, track, dates and employee are copied from request 500, while its
        /// creator and creation date come from the caller.
        /// </summary>
        private WfMasterRequest ResetCancelRequest(WfMasterRequestDto dto, WfMasterRequest masterRequestEntity)
        {
            WfMasterRequest cancelRequest = new()
            {
                CancelRequestNumber = dto.MasterRequestCode,
                MasterRequestCode = 0,
                RequestTypeCode = masterRequestEntity.RequestTypeCode,
                TrackCode = masterRequestEntity.TrackCode,
                RequestDate = masterRequestEntity.RequestDate,
                RequestDateHijri = masterRequestEntity.RequestDateHijri,
                EmployeeCode = masterRequestEntity.EmployeeCode,
                MainType = (byte)CancelRequestType.CancelRequest,
                Canceled = false,
                DepartmentApproval = (byte)departmentApproval.Pending,
                CreatedBy = dto.CreatedBy,
                CreationDate = dto.CreationDate,
                IsFromMobile = dto.IsFromMobile,
                CreationDateHijri = DateUtilities.ConvertDateToHijri(dto.CreationDate, 0)
            };
            return cancelRequest;
        }


        /// <summary>
        /// Pass-through to the repository; nothing is mapped or validated here.
        /// </summary>
        public bool CheckHaveAnySignatureDone(int masterRequestCode)
        {
            return _unitOfWork.MasterRequestRepo.CheckHaveAnySignatureDone(masterRequestCode);
        }
        /// <summary>
        /// Records one signer's decision. Order matters: the checks run before anything is written,
        /// the repository save and file moves happen before Commit, and the follow-up work after
        /// Commit reads the request again. The return value is the next signer's user code, which
        /// is 0 when no one is due. The helpdesk work-item paths return their own values instead.
        /// </summary>
        public async Task<int> SaveSignature(WfMasterRequestsSignatureDto dto)
        {
            _unitOfWork.LogData = LogData;
            ValidateSaveSignature(dto);
            ValidateByRequestType(dto);
            WfMasterRequestsSignature entity = _mapper.Map<WfMasterRequestsSignature>(dto);


            // Helpdesk requests can ask for a work item instead of a signature. Creating one
            // returns CreateWorkItemAsync's result, and reopening returns 1. Neither path saves
            // the signature.
            if (dto.RequestTypeCode == (int)RequestType.HelpdeskRequest)
            {
                var masterRequestEntity = _unitOfWork.HelpdeskRequestRepo.GetById(dto.MasterRequestCode);
                var helpdeskRequestEntity = masterRequestEntity.HelpdeskRequestNavigation;
                if (dto.IsAskToCreateWorkItem && !helpdeskRequestEntity.AzureDevOpsWorkItemId.HasValue)
                {
                    return await CreateWorkItemAsync(dto.MasterRequestCode);
                }
                // Reopening is allowed when the work item exists and is Active, or when the
                // request is Closed. For example, an Active request without a work item id and
                // with the reopen flag set falls through to the exception below.
                if (dto.IsAskToReopenWorkItem && ((helpdeskRequestEntity.AzureDevOpsWorkItemId.HasValue && helpdeskRequestEntity.HelpdeskStatusCode == (int)HelpdeskStatus.Active) || helpdeskRequestEntity.HelpdeskStatusCode == (int)HelpdeskStatus.Closed))
                {
                    await ReopenWorkItemStatusAsync(helpdeskRequestEntity.AzureDevOpsWorkItemId.GetValueOrDefault());
                    return 1;
                }
                // A create or reopen request that matched neither allowed case stops here, before
                // any signature is written.
                if (dto.IsAskToCreateWorkItem || dto.IsAskToReopenWorkItem)
                    throw new CustomException(ValidationMessageRes.MsgCallTechnicalSupport);

            }
            // The repository saves the signature. It returns the user code to notify next, with 0
            // meaning no further signer. Through nextSignId it also gives the next signature's id,
            // which the mobile notice uses for its step number and status.
            int userCode = _unitOfWork.MasterRequestRepo.SaveSignature(entity, (RequestType)dto.RequestTypeCode, out int nextSignId);
            // The files are moved on disk and not through the unit of work, so they stay moved
            // even if a later step throws before Commit.
            await SaveAttachmentListSignatureFiles(dto);
            // Per-type edits apply only to approving signatures. A refusal or an inverse leaves
            // the request's type-specific fields unchanged.
            if (dto.Approved == (byte)Approved.Approved)
            {
                UpdateRequest(dto);
            }
            _unitOfWork.Commit();
            // The request is read again after Commit so that DepartmentApproval reflects what the
            // repository's SaveSignature wrote for this step.
            var master = _unitOfWork.MasterRequestRepo.GetById(dto.MasterRequestCode);
            if (master.DepartmentApproval == (byte)departmentApproval.Approved)
            {

                // Payroll sync gets the main type, code and type of the request, and runs on each
                // save that finds the request Approved.
                RequestsSignatureModel rsm = new RequestsSignatureModel()
                {
                    MainType = master.MainType,
                    RequestCode = master.MasterRequestCode,
                    RequestTypeCode = master.RequestTypeCode,
                };
                SyncWithPayRollRepo(rsm);
            }
           var requestType= _unitOfWork.WfCommenRepo.GetRequestType(dto.RequestTypeCode);
            // SyncAddEmployeeToFingerArea checks approval itself, so calling it on every
            // closed-area save is harmless for requests still pending.
            if(dto.RequestTypeCode == (int)RequestType.ClosedAreaComputersRequest)
            {
                SyncAddEmployeeToFingerArea(dto);
            }
            
            // The report is archived only when the general-request type is set as archived, this
            // is a general request, and it has just been approved. For request 1234 the selection
            // formula becomes {WF_MasterRequests.MasterRequestCode}=1234.
            if (_unitOfWork.RequestTypeRepo.CheckIsRequestTypeArchived((int)RequestType.GeneralRequest) && dto.RequestTypeCode == (int)RequestType.GeneralRequest && master.DepartmentApproval == (byte)departmentApproval.Approved)
            {
                var query = new ReportQueryString()
                {
                    ReportName = "ReportGeneralRequest.rpt",
                    ReportArea = "WorkFlow",
                    SelectionFormula = "{WF_MasterRequests.MasterRequestCode}=" + master.MasterRequestCode.ToString(),
                };
                await SaveReportArchive(master.EmployeeCode.GetValueOrDefault(), master.MasterRequestCode, query);
            }
            // Any exception from mail or mobile sending is caught and dropped. A failed notice
            // never undoes the committed signature or changes the returned user code.
            try
            {
                if (requestType.SendEmailNotification && SendMailData.IsSendMail)
                {
                   var usersNotifAfterTrack = await SendSignatureMail(dto, userCode);
                    // The mobile notice runs only inside the mail condition. It receives the user
                    // ids SendSignatureMail reached after the track so that they can be addressed
                    // too.
                    SendFirebaseNotification(dto, entity,userCode,nextSignId, requestType, usersNotifAfterTrack);
                }
            }
            catch (Exception ex)
            {
            }
            return userCode;

        }
        /// <summary>
        /// Renders the request report, stores it as RequestReport_Sig.pdf in the request's
        /// general-request attachment folder, and records a file row flagged IsReportArchive. Every
        /// call adds a new file row with the same name. Failures are caught inside the method, so
        /// archiving never fails SaveSignature.
        /// </summary>
        private async Task SaveReportArchive(int employeeCode,int requestId, ReportQueryString queryString)
        {
            try
            {
            var request = GetCrystalReportRequest(ApplicationContext.ConnectionManager.ActionBy, employeeCode);
            request.QueryString = queryString;
            // SaveFile is given the report as Base64 text and not as raw bytes.
            string reportFile = Convert.ToBase64String(await GenerateCrystalReportAsync(request));

            LocalStorageManagement localStorageManagement = new LocalStorageManagement();
            string fileDestinationFolder = localStorageManagement.GetWorkFlowPathAttachment(requestId,RequestType.GeneralRequest);
           localStorageManagement.SaveFile(fileDestinationFolder, reportFile, "RequestReport_Sig.pdf");
          
                List<WfMasterRequestsFile> attachementFiles = new List<WfMasterRequestsFile>();
            attachementFiles.Add(new WfMasterRequestsFile() { MasterRequestCode = requestId, FileName = "RequestReport_Sig.pdf", IsReportArchive = true });

           _unitOfWork.MasterRequestRepo.AddMasterRequestsFiles(attachementFiles);
            // SaveChanges saves the file row. SaveSignature's Commit has already run, so this
            // write is separate from the signature's own.
            _unitOfWork.SaveChanges();
            }
            catch (Exception ex)
            {
            }
            
        }
        /// <summary>
        /// Runs only for an approved closed-area request. It adds the employee to the finger area
        /// when the request's AddEmployeeToFingerArea flag is set, then pushes the area, project,
        /// check-point log, position-task and unit codes onto the check-point logs.
        /// </summary>
        private void SyncAddEmployeeToFingerArea(WfMasterRequestsSignatureDto dto)
        {
            var request = _unitOfWork.MasterRequestRepo.GetById(dto.MasterRequestCode);
            if (request.DepartmentApproval == (byte)departmentApproval.Approved)
            {
                var mastereerequest = _mapper.Map<WfMasterRequestDto>(request);

                // This if guards only the AddEmployeeToFingerArea call. The log update below runs
                // for every approved request, whether or not the flag is set. The flag itself is
                // written in UpdateRequest only for requests already approved.
                if(mastereerequest.FingerAreaEmployeeRequestNavigations != null && ((FingerAreaEmployeeRequestOutPutDto)mastereerequest.FingerAreaEmployeeRequestNavigations).AddEmployeeToFingerArea)
                _unitOfWork.FingerAreaRepo.AddEmployeeToFingerArea(mastereerequest.EmployeeCode.GetValueOrDefault(), ((FingerAreaEmployeeRequestOutPutDto)mastereerequest.FingerAreaEmployeeRequestNavigations).FingerAreaCode);

                var data = new FingerAreaCustomeDataModel();
                data.FingerAreaCode = request.FingerAreaEmployeeRequestNavigations.FingerAreaCode;
                // A missing project code is sent as 0.
                data.FingerAreaProjectsCode = request.FingerAreaEmployeeRequestNavigations.ProjectCode.GetValueOrDefault();
                data.FingerAreaCheckPointLogCode = request.FingerAreaEmployeeRequestNavigations.FingerAreaCheckPointLogCode;
                data.PositionTaskCodes = request.FingerAreaEmployeeRequestNavigations.PositionTaskCode;
                data.FingerAreaUnitCodes = request.FingerAreaEmployeeRequestNavigations.UnitCode;
                _unitOfWork.FingerAreaRepo.updateFingerReaCodeInFingerAreaCheckPointLogs(data);
            }
        }
        /// <summary>
        /// Sends the mobile notice after a signature, for request types marked IsMobile. A pending
        /// next signer gives the RequestSignature template; with no next signer, approval gives
        /// ApprovedRequest and refusal gives RefusedRequest. Any other decision, such as an
        /// inverse, keeps None. For example, with userCode 57 and nextSignId 910 the status is
        /// Pending at 910's step. The last approving signer has both at 0, so RequestStatus becomes
        /// the signer's Approved value.
        /// </summary>
        private void SendFirebaseNotification(WfMasterRequestsSignatureDto dto, DAL.Workflow.Entities.WfMasterRequestsSignature entity, int userCode, int nextSignId, WfRequestType requestType, List<int> usersNotifAfterTrack)
        {
            if (requestType.IsMobile)
            {
                byte templateStatus = (byte)mobileNotificationTypes.None;
                if (userCode != 0)
                    templateStatus = (byte)mobileNotificationTypes.RequestSignature;
                else if (dto.Approved == (byte)Approved.Approved)
                    templateStatus = (byte)mobileNotificationTypes.ApprovedRequest;
                else if (dto.Approved == (byte)Approved.Refused)
                    templateStatus = (byte)mobileNotificationTypes.RefusedRequest;

                var request = _unitOfWork.MasterRequestRepo.GetById(entity.MasterRequestCode);
                var stepNumber = _unitOfWork.MasterRequestRepo.GetSignatureStepNumber(nextSignId);
                FirebaseNotificationCommenDto firebaseData = new()
                {
                    RequestType = request.RequestTypeCode,
                    NextUserId = userCode,
                    AddBy = request.CreatedBy,
                    EmployeeCode = request.EmployeeCode,
                    RequestDate = request.RequestDate,
                    UsersNotifAfterTrack = usersNotifAfterTrack,
                    CurrentUserCode = dto.UserCode,
                    TemplateStatus = templateStatus,
                    CurrentEmployeeDto = GetEmployeeNameByUserId(entity.UserCode),
                    FirebaseRequestDataDto = new()
                    {
                        RequestId = request.MasterRequestCode,
                        SignatureId = nextSignId,
                        StepNumber = stepNumber,
                        RequestType = request.RequestTypeCode,
                        RequestStatus = nextSignId > 0 ? (byte)mobileRequestStatus.Pending : dto.Approved
                    }
                };
                // The request is mapped once and used for both templates. The second template is
                // built after TemplateStatus is switched to the after-track approved or refused
                // value, chosen by the request's DepartmentApproval.
                var requestDto = _mapper.Map<WfMasterRequestDto>(request);

                firebaseData.MobileNotificationTemplate = GetNotificationTemplate(requestDto, firebaseData);
                // The payload is sent with this after-track status. The status chosen earlier
                // survives only in MobileNotificationTemplate, which was built before the switch.
                firebaseData.TemplateStatus = request.DepartmentApproval == (byte)departmentApproval.Approved ? (byte)mobileNotificationTypes.ApprovedRequestAfterTrack : (byte)mobileNotificationTypes.RefusedRequestAfterTrack;
                firebaseData.MobileNotificationTemplateAfterTrack = GetNotificationTemplate(requestDto, firebaseData);
                SendFirebaseNotificationSig(firebaseData);
            }
        }
        /// <summary>
        /// Makes the signature step's folder match the submitted list. Each named file is moved
        /// from the user's temp folder and replaces any file of the same name, then every file in
        /// the folder that is not named in the list is deleted. For example, with the list [a.pdf]
        /// and a folder holding a.pdf and b.pdf, a.pdf is replaced when a temp copy exists and
        /// b.pdf is removed. A null or empty list changes nothing.
        /// </summary>
        public async Task SaveAttachmentListSignatureFiles(WfMasterRequestsSignatureDto model)
        {
            if (model.MasterRequestsSignatureFiles != null && model.MasterRequestsSignatureFiles.Any() && model.MasterRequestsSignatureFiles.Count() > 0)
            {
                string sourceFile;
                var stepNumber = _unitOfWork.MasterRequestRepo.GetSignatureStepNumber(model.MasterRequestSignatureCode);
                LocalStorageManagement localStorageManagement = new LocalStorageManagement();
                string destinationPath = localStorageManagement.GetWorkFlowPathAttachmentForSignature(model.MasterRequestCode, (RequestType)model.RequestTypeCode, stepNumber);
                // The two settings are joined by plain concatenation and not with Path.Combine, so
                // TempArchiveFolder must end with its own separator for the path to be right.
                string sourceFolder = ApplicationContext.AppConfiguration.TempArchiveFolder + ApplicationContext.AppConfiguration.CurrentUserFolderName;
                model.MasterRequestsSignatureFiles.ForEach(p =>
                {
                    // Entries without a name are skipped, and so is any name that resolves outside
                    // the temp folder or the destination folder, such as one containing "..".
                    if (string.IsNullOrEmpty(p.FileName))
                        return;
                    sourceFile = Path.Combine(sourceFolder, p.FileName);
                    string destinationFile = Path.Combine(destinationPath, p.FileName);

                    if (!IsInsideFolder(sourceFolder, sourceFile) || !IsInsideFolder(destinationPath, destinationFile))
                        return;

                    // A named file with no temp copy is not an error. An existing file of that
                    // name in the destination is kept and survives the cleanup below.
                    if (File.Exists(sourceFile))
                    {
                        if (!Directory.Exists(destinationPath))
                        {
                            Directory.CreateDirectory(destinationPath);
                        }
                        // File.Move(string, string) throws when the target exists, so the old copy
                        // is deleted first.
                        if (File.Exists(destinationFile))
                        {
                            File.Delete(destinationFile);
                        }


                        File.Move(sourceFile, destinationFile);
                    }
                });
                // Names are compared with exact, case-sensitive equality against the submitted
                // FileName values.
                if (Directory.Exists(destinationPath))
                {
                    var dir = new DirectoryInfo(destinationPath);
                    foreach (var file in dir.GetFiles())
                    {
                        if (!model.MasterRequestsSignatureFiles.Where(p => p.FileName == file.Name).Any())
                        {
                            file.Delete();
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Resolves both paths with GetFullPath, where an empty folder means the current directory,
        /// and requires the path to start with the folder plus a trailing separator. For example,
        /// /data/tmp becomes /data/tmp/, so /data/tmp2/f is rejected while /data/tmp/f passes. The
        /// comparison is ordinal, so a path that differs only in letter case is rejected.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
        }
        /// <summary>
        /// Validation only for monthly effect requests. When an edit is supplied, the request is
        /// not a cancel request, the user holds EditMonthlyEffect, and the edit is not
        /// fromSaveIndex, the stored year and period must not fall before the last closing. With
        /// closing year Y and month 6, a stored Y period 5 or Y-1 period 12 is refused and Y period
        /// 6 is allowed. The stored values are checked, not the new ones in the DTO. It runs before
        /// any write, so a refusal leaves the signature unsaved.
        /// </summary>
        private void ValidateByRequestType(WfMasterRequestsSignatureDto dto)
        {
            if (dto.RequestTypeCode == (int)RequestType.MonthlyEffectRequest)
            {
                if (dto.UpdateRequestExtraProperty != null && dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty != null)
                {
                    var entity = _unitOfWork.MonthlyEffectsRequestRepo.GetById(dto.MasterRequestCode);
                    if (entity.MainType != (byte)CancelRequestType.CancelRequest)
                    {
                        if (_unitOfWork.WfCommenRepo.CheckAuthorization(dto.UserCode, (int)Helper.Constants.AdminAuthorizations.EditMonthlyEffect) && !dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty.fromSaveIndex)
                        {
                            var closingYear = _unitOfWork.WfCommenRepo.GetClosingYear();
                            var closingMonth = _unitOfWork.WfCommenRepo.GetClosingMonth(closingYear);
                            if (entity.MonthlyEffectsRequestNavigations.PYEAR < closingYear ||
                               (entity.MonthlyEffectsRequestNavigations.PYEAR == closingYear && entity.MonthlyEffectsRequestNavigations.Period < closingMonth))
                            {
                                throw new CustomException(MonthlyEffectRequestRes.MsgCantSelectYearAndPeriodLessThanLastClosing);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies per-type edits from UpdateRequestExtraProperty. Each block loads the request by
        /// MasterRequestCode and calls a repository edit, and most blocks skip cancel requests.
        /// Nothing is committed here; SaveSignature commits after this returns.
        /// </summary>
        public void UpdateRequest(WfMasterRequestsSignatureDto dto)
        {
            //Update Vehicle Request
            if (dto.RequestTypeCode == (int)RequestType.VehicleRequest)
            {
                // The vehicle cost changes only when a cost is supplied; other vehicle fields are
                // never touched.
                if (dto.UpdateRequestExtraProperty != null)
                {
                    if (dto.UpdateRequestExtraProperty.VehicleRequestVehicleCost != null)
                    {
                        var entity = _unitOfWork.VehicleRequestRepo.GetById(dto.MasterRequestCode);
                        if (entity.MainType != (byte)CancelRequestType.CancelRequest)
                        {
                            entity.VehiclesRequestNavigations.VehicleCost = dto.UpdateRequestExtraProperty.VehicleRequestVehicleCost;
                            _unitOfWork.VehicleRequestRepo.Edit(entity.VehiclesRequestNavigations);
                        }
                    }
                }
            }
            //Update RenewContract Request
            if (dto.RequestTypeCode == (int)RequestType.RenewContractRequest)
            {
                // Entered when any of the three values is given. ContractCode and the dates
                // change only when supplied.
                if (dto.UpdateRequestExtraProperty != null && (dto.UpdateRequestExtraProperty.RenewContractRequestRenewContractCode != null || dto.UpdateRequestExtraProperty.RenewContractRequestRenewContractFromDate != null || dto.UpdateRequestExtraProperty.RenewContractRequestRenewContractToDate != null))
                {
                    var entity = _unitOfWork.RenewContractRequestRepo.GetById(dto.MasterRequestCode);
                    if (entity.MainType != (byte)CancelRequestType.CancelRequest)
                    {
                        if (dto.UpdateRequestExtraProperty.RenewContractRequestRenewContractCode != null)
                            entity.RenewContractRequestNavigations.ContractCode = dto.UpdateRequestExtraProperty.RenewContractRequestRenewContractCode.GetValueOrDefault();
                        if (dto.UpdateRequestExtraProperty.RenewContractRequestRenewContractFromDate != null)
                            entity.RenewContractRequestNavigations.ContractFromDate = dto.UpdateRequestExtraProperty.RenewContractRequestRenewContractFromDate;
                        if (dto.UpdateRequestExtraProperty.RenewContractRequestRenewContractToDate != null)
                            entity.RenewContractRequestNavigations.ContractToDate = dto.UpdateRequestExtraProperty.RenewContractRequestRenewContractToDate;
                        _unitOfWork.RenewContractRequestRepo.Edit(entity.RenewContractRequestNavigations);
                    }
                }
            }
            //Update NewJob Request
            if (dto.RequestTypeCode == (int)RequestType.NewJobRequest)
            {
                // An empty or missing section code leaves the request unchanged. The new code is
                // saved with UpdateRequestSectionCode rather than Edit.
                if (dto.UpdateRequestExtraProperty != null && !string.IsNullOrEmpty(dto.UpdateRequestExtraProperty.NewJobRequestSectionCode))
                {
                    var entity = _unitOfWork.NewJobRequestRepo.GetById(dto.MasterRequestCode);
                    if (entity.MainType != (byte)CancelRequestType.CancelRequest)
                    {
                        entity.NewJobRequestNavigations.SectionCode = dto.UpdateRequestExtraProperty.NewJobRequestSectionCode;
                        _unitOfWork.NewJobRequestRepo.UpdateRequestSectionCode(entity.NewJobRequestNavigations);
                    }
                }

            }
            //Update HousingEmployee Request
            if (dto.RequestTypeCode == (int)RequestType.HousingEmployeeRequest)
            {
                // All three housing values must be non-empty. Supplying only some of them changes
                // nothing.
                if (dto.UpdateRequestExtraProperty != null && !string.IsNullOrEmpty(dto.UpdateRequestExtraProperty.HousingEmployeeRequestBuildingCode) && !string.IsNullOrEmpty(dto.UpdateRequestExtraProperty.HousingEmployeeRequestRoomStaffTypeCode) && !string.IsNullOrEmpty(dto.UpdateRequestExtraProperty.HousingEmployeeRequestRoomNumber))
                {
                    var entity = _unitOfWork.HousingEmployeeRequestRepo.GetById(dto.MasterRequestCode);
                    if (entity.MainType != (int)CancelRequestType.CancelRequest)
                    {
                        entity.HousingEmployeeRequestNavigations.BuildingCode = dto.UpdateRequestExtraProperty.HousingEmployeeRequestBuildingCode;
                        entity.HousingEmployeeRequestNavigations.RoomTypeCode = dto.UpdateRequestExtraProperty.HousingEmployeeRequestRoomStaffTypeCode;
                        entity.HousingEmployeeRequestNavigations.RoomNumber = dto.UpdateRequestExtraProperty.HousingEmployeeRequestRoomNumber;
                        _unitOfWork.HousingEmployeeRequestRepo.Edit(entity.HousingEmployeeRequestNavigations);
                    }
                }

            }
            //Update Transfer Request
            if (dto.RequestTypeCode == (int)RequestType.HrTransferRequest)
            {
                // There is no MainType check here, so a cancel request's transfer details also get
                // the new cost center.
                if (dto.UpdateRequestExtraProperty != null && !string.IsNullOrEmpty(dto.UpdateRequestExtraProperty.TransferRequestCostCenter))
                {
                    var entity = _unitOfWork.TransferRequestFromDepartmentRepo.GetById(dto.MasterRequestCode);
                    entity.TransferRequestNavigations.CostCenter = dto.UpdateRequestExtraProperty?.TransferRequestCostCenter;
                    _unitOfWork.TransferRequestFromDepartmentRepo.Edit(entity.TransferRequestNavigations);
                }
            }
            //Update ClosedAreaComputersRequest Request
            if (dto.RequestTypeCode == (int)RequestType.ClosedAreaComputersRequest)
            {
                // Entered only when PositionTaskCode is non-empty. Project and unit are then
                // overwritten even when the supplied values are null.
                if (dto.UpdateRequestExtraProperty != null && !string.IsNullOrEmpty(dto.UpdateRequestExtraProperty.PositionTaskCode))
                {
                    var entity = _unitOfWork.FingerAreaEmployeeRequestRepo.GetById(dto.MasterRequestCode);
                    entity.FingerAreaEmployeeRequestNavigations.ProjectCode = dto.UpdateRequestExtraProperty?.ProjectCode;
                    entity.FingerAreaEmployeeRequestNavigations.UnitCode = dto.UpdateRequestExtraProperty?.UnitCode;
                    entity.FingerAreaEmployeeRequestNavigations.PositionTaskCode = dto.UpdateRequestExtraProperty?.PositionTaskCode;
                   // The AddEmployeeToFingerArea flag is written only when the stored request is
                   // already Approved. SyncAddEmployeeToFingerArea reads this flag after Commit.
                   if (entity.DepartmentApproval ==(byte)departmentApproval.Approved)
                    entity.FingerAreaEmployeeRequestNavigations.AddEmployeeToFingerArea = dto.UpdateRequestExtraProperty.AddEmployeeToFingerArea;
                    _unitOfWork.FingerAreaEmployeeRequestRepo.Edit(entity.FingerAreaEmployeeRequestNavigations);
                }
            }
            //Update Employee Delegation Request Request
            if (dto.RequestTypeCode == (int)RequestType.EmployeeDelegationRequest)
            {
                // For an approved delegation, the Emp_Delegation row with this DelegationId gets
                // RowStatusCode 1 through DapperDataLayer on the branch connection instead of a
                // repository. Any error is replaced by a CustomException with a fixed message.
                var entity = _unitOfWork.EmployeeDelegationRequestRepo.GetEmployeeDelegationRequest(dto.MasterRequestCode);
                if (entity.DepartmentApproval == (byte)departmentApproval.Approved)
                {
                    try
                    {
                        DapperDataLayer.Query<string>(ApplicationContext.ConnectionManager.BranchConnectionString, @"Update Emp_Delegation set RowStatusCode=1 where DelegationId=@DelegationId ", new Dictionary<string, object> { { "DelegationId", entity.EmployeeDelegationRequestNavigations.DelegationId } });
                    }
                    catch (Exception ex)
                    {
                        throw new CustomException("Error While Updating Delegation");
                    }
                }
            }
            //Update SocialCare Request
            if (dto.RequestTypeCode == (int)RequestType.SocialCareRequest)
            {
                // The new cost may not exceed what is left of the due value for this employee,
                // social-care type and booking year. For example, with DueValue 5000 and 3000
                // already summed, the remainder is 2000: 2500 is refused and 2000 is accepted.
                if (dto.UpdateRequestExtraProperty != null && dto.UpdateRequestExtraProperty.SocialCareRequestCost != null)
                {
                    var entity = _unitOfWork.SocialCareRequestRepo.GetById(dto.MasterRequestCode);
                    if (entity.MainType != (byte)CancelRequestType.CancelRequest)
                    {
                        double sumRequestCost = _unitOfWork.SocialCareRequestRepo.GetRequestSumCostForEmployee(entity.EmployeeCode.Value, dto.MasterRequestCode, entity.SocialCareRequestNavigations.SocialCareTypeCode, entity.SocialCareRequestNavigations.StartBookingDate.Year);
                        double remainCost = entity.SocialCareRequestNavigations.DueValue - sumRequestCost;
                        if (dto.UpdateRequestExtraProperty.SocialCareRequestCost > remainCost)
                        {
                            throw new CustomException(FinancialRequestsRes.MsgCostValid);
                        }
                        entity.SocialCareRequestNavigations.Cost = dto.UpdateRequestExtraProperty.SocialCareRequestCost;
                        _unitOfWork.SocialCareRequestRepo.Edit(entity.SocialCareRequestNavigations);
                    }
                }
            }
            //Update MonthlyEffects Request
            if (dto.RequestTypeCode == (int)RequestType.MonthlyEffectRequest)
            {
                // Edits need the EditMonthlyEffect authorization and an edit not marked
                // fromSaveIndex, the same conditions under which ValidateByRequestType checked the
                // closing period. CostCenter is on the master request and the other fields are on
                // its details, so both are edited.
                if (_unitOfWork.WfCommenRepo.CheckAuthorization(dto.UserCode, (int)Helper.Constants.AdminAuthorizations.EditMonthlyEffect) && dto.UpdateRequestExtraProperty != null && dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty != null && !dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty.fromSaveIndex)
                {
                    var entity = _unitOfWork.MonthlyEffectsRequestRepo.GetById(dto.MasterRequestCode);
                    if (entity.MainType != (byte)CancelRequestType.CancelRequest)
                    {
                        entity.CostCenter = dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty.CostCenter;
                        entity.MonthlyEffectsRequestNavigations.Amount = dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty.Amount;
                        entity.MonthlyEffectsRequestNavigations.ClosingNumber = dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty.ClosingNumber;
                        entity.MonthlyEffectsRequestNavigations.PYEAR = dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty.PYEAR;
                        entity.MonthlyEffectsRequestNavigations.Period = dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty.Period;
                        _unitOfWork.MasterRequestRepo.Edit(entity);
                        _unitOfWork.MonthlyEffectsRequestRepo.Edit(entity.MonthlyEffectsRequestNavigations);
                        // A history row copying the new values and their creator is added only
                        // when the WF_SaveChangeMonthlyEffectsRequest parameter converts to true.
                        if (Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKey.WF_SaveChangeMonthlyEffectsRequest))))
                        {
                            var entityHistoy = new MonthlyEffectsHistory()
                            {
                                MasterRequestCode = entity.MasterRequestCode,
                                Amount = dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty.Amount,
                                ClosingNumber = dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty.ClosingNumber,
                                Period = dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty.Period,
                                PYEAR = dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty.PYEAR,
                                CreationDate = dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty.CreationDate,
                                CreatedBy = dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty.CreatedBy,
                                CostCenter = dto.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty.CostCenter
                            };

                            _unitOfWork.MonthlyEffectsRequestRepo.AddMonthlyEffectsHistory(entityHistoy);
                        }
                    }
                }
            }
            //Update TimeSheet Request
            if (dto.RequestTypeCode == (int)RequestType.TimeSheetRequest)
            {
                // Requires the EditTimeSheetDetail authorization. Only stored details whose code
                // appears in the supplied list get a new amount; the rest are left alone.
                if (_unitOfWork.WfCommenRepo.CheckAuthorization(dto.UserCode, (int)Helper.Constants.AdminAuthorizations.EditTimeSheetDetail) && dto.UpdateRequestExtraProperty != null && dto.UpdateRequestExtraProperty.TimeSheetRequestDetailReqProperty != null)
                {
                    var timesheetRequest = _unitOfWork.TimeSheetRequestDetailRepo.GetById(dto.MasterRequestCode);
                    List<TimeSheetRequestDetail> updatedTimeSheetRequestDetails = new List<TimeSheetRequestDetail>();

                    foreach (var item in timesheetRequest.TimeSheetRequestDetail)
                    {
                        var timesheetRequestDetailDto = dto.UpdateRequestExtraProperty.TimeSheetRequestDetailReqProperty.Where(x => x.TimeSheetRequestDetailCode == item.TimeSheetRequestDetailCode).FirstOrDefault();
                        if (timesheetRequestDetailDto != null)
                        {
                            // The monthly cap applies only when the effect type has a positive
                            // MaximumPerMonth and is tied to the monthly effect request type. The
                            // new amount plus the repository's total for the listed requests with
                            // other master codes must not exceed the cap. For example, with a cap
                            // of 1000 and 700 already used, 400 is refused and 300 is allowed,
                            // because equality passes.
                            if (item.MonthlyEffectTypeNavigation.MaximumPerMonth != null && item.MonthlyEffectTypeNavigation.MaximumPerMonth > 0 && item.MonthlyEffectTypeNavigation.RelatedRequestId == WfCommenData.RequestTypeMonthlyEffectRequest)
                            {
                                var dtos = dto.UpdateRequestExtraProperty.TimeSheetRequestDetailReqProperty.Where(p => p.MasterRequestCode != item.MasterRequestCode).ToList();
                                var totalRequestsAmount = _unitOfWork.TimeSheetRequestDetailRepo.GetAmountTimeSheetRequestInPerMonth(dtos.Select(x => x.MasterRequestCode).ToList(), item.MonthlyEffectTypeCode);
                                var totalAmount = timesheetRequestDetailDto.Amount + totalRequestsAmount;
                                if (totalAmount > item.MonthlyEffectTypeNavigation.MaximumPerMonth)
                                {
                                    // The throw happens inside the loop, before Edit runs, so none
                                    // of the details in this call are changed.
                                    throw new CustomException(FinancialRequestsRes.ExceededTheValueOfTheEffectTypePerMonthLabel);
                                }
                            }
                            item.Amount = timesheetRequestDetailDto.Amount;
                            updatedTimeSheetRequestDetails.Add(item);
                        }
                    }
                    if (updatedTimeSheetRequestDetails != null)
                    {
                        _unitOfWork.TimeSheetRequestDetailRepo.Edit(updatedTimeSheetRequestDetails);
                    }
                }
            }
            //Update HealthCertificate Request
            if (dto.RequestTypeCode == (int)RequestType.HealthCertificateRequest)
            {
                // Requires the UpdateHealthCertificateRequest authorization and skips cancel
                // requests. The certificate fields are copied onto the request's details, and both
                // the master and the certificate repositories edit the request.
                if (_unitOfWork.WfCommenRepo.CheckAuthorization(dto.UserCode, (int)Helper.Constants.AdminAuthorizations.UpdateHealthCertificateRequest) && dto.UpdateRequestExtraProperty != null && dto.UpdateRequestExtraProperty.UpdateHealthCertificateRequestProperty != null)
                {
                    var masterRequestRequest = _unitOfWork.HealthCertificateRequestRepo.GetById(dto.MasterRequestCode);
                    if (masterRequestRequest.MainType != (byte)CancelRequestType.CancelRequest)
                    {
                        var healthCertificateRequestDto = dto.UpdateRequestExtraProperty.UpdateHealthCertificateRequestProperty;
                        masterRequestRequest.HealthCertificateRequestNavigations.HealthCertificateTypeCode = healthCertificateRequestDto.HealthCertificateTypeCode.GetValueOrDefault();
                        masterRequestRequest.HealthCertificateRequestNavigations.CardNumber = healthCertificateRequestDto.CardNumber;
                        masterRequestRequest.HealthCertificateRequestNavigations.IssueDate = healthCertificateRequestDto.IssueDate;
                        masterRequestRequest.HealthCertificateRequestNavigations.ExpireDate = healthCertificateRequestDto.ExpireDate;
                        masterRequestRequest.HealthCertificateRequestNavigations.IssuePlace = healthCertificateRequestDto.IssuePlace;
                        masterRequestRequest.HealthCertificateRequestNavigations.IssueDateHijri = healthCertificateRequestDto.IssueDateHijri;
                        masterRequestRequest.HealthCertificateRequestNavigations.ExpireDateHijri = healthCertificateRequestDto.ExpireDateHijri;
                        masterRequestRequest.HealthCertificateRequestNavigations.EndTrainingDate = healthCertificateRequestDto.EndTrainingDate;
                        masterRequestRequest.HealthCertificateRequestNavigations.EndTrainingDateHijri = healthCertificateRequestDto.EndTrainingDateHijri;
                        _unitOfWork.MasterRequestRepo.Edit(masterRequestRequest);
                        _unitOfWork.HealthCertificateRequestRepo.Edit(masterRequestRequest);
                        // Only the Add type also updates the employee's health card, changing the
                        // first card found for the employee or inserting a new one. Edit, other
                        // codes and a null code change no card.
                        switch (healthCertificateRequestDto.HealthCertificateTypeCode)
                        {
                            case (int)HealthCertificateTypeEnum.Add:
                                var healthCard = _unitOfWork.HealthCardRepo.GetAllQueryable().Where(x => x.EmployeeCode == masterRequestRequest.EmployeeCode).FirstOrDefault();
                                if (healthCard != null)
                                {
                                    healthCard.CardNumber = healthCertificateRequestDto.CardNumber;
                                    healthCard.IssueDate = healthCertificateRequestDto.IssueDate;
                                    healthCard.ExpireDate = healthCertificateRequestDto.ExpireDate;
                                    healthCard.IssuePlace = healthCertificateRequestDto.IssuePlace;
                                    healthCard.IssueDateHijri = healthCertificateRequestDto.IssueDateHijri;
                                    healthCard.ExpireDateHijri = healthCertificateRequestDto.ExpireDateHijri;
                                    healthCard.EndTrainingDate = healthCertificateRequestDto.EndTrainingDate;
                                    healthCard.EndTrainingDateHijri = healthCertificateRequestDto.EndTrainingDateHijri;
                                    _unitOfWork.HealthCardRepo.Edit(masterRequestRequest.EmployeeCode.GetValueOrDefault(), healthCard);
                                }
                                else
                                {
                                    var insertHealthCards = new HealthCard()
                                    {
                                        EmployeeCode = masterRequestRequest.EmployeeCode.GetValueOrDefault(),
                                        CardNumber = healthCertificateRequestDto.CardNumber,
                                        IssueDate = healthCertificateRequestDto.IssueDate,
                                        ExpireDate = healthCertificateRequestDto.ExpireDate,
                                        IssuePlace = healthCertificateRequestDto.IssuePlace,
                                        IssueDateHijri = healthCertificateRequestDto.IssueDateHijri,
                                        ExpireDateHijri = healthCertificateRequestDto.ExpireDateHijri,
                                        EndTrainingDate = healthCertificateRequestDto.EndTrainingDate,
                                        EndTrainingDateHijri = healthCertificateRequestDto.EndTrainingDateHijri
                                    };
                                    _unitOfWork.HealthCardRepo.Add(insertHealthCards);
                                }


                                break;
                            case (int)HealthCertificateTypeEnum.Edit:

                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Checks run before a signature is saved. At the last step of a mail-sending request type,
        /// each user type in the track's comma list must resolve to an employee unless the track
        /// skips that rule. The stored request's type must match the DTO. A decision may need a
        /// comment, and Pending is never accepted. The step must be pending for this user.
        /// </summary>
        private void ValidateSaveSignature(WfMasterRequestsSignatureDto dto)
        {
            WfRequestType requestType = _unitOfWork.WfCommenRepo.GetRequestType(dto.RequestTypeCode);
            WfMasterRequest masterRequestEntity = _unitOfWork.MasterRequestRepo.GetById(dto.MasterRequestCode);

            if (requestType.SendEmailNotification)
            {
                var maxsignatureStep = masterRequestEntity.WfMasterRequestsSignatures.Select(x => x.StepNumber).Max();
                // The signature code must be one of this request's signatures. Only the highest
                // step triggers the after-track check.
                var currentsignatureStep = masterRequestEntity.WfMasterRequestsSignatures.FirstOrDefault(x => x.MasterRequestSignatureCode == dto.MasterRequestSignatureCode).StepNumber;
                if (maxsignatureStep == currentsignatureStep)
                {
                    if (!string.IsNullOrEmpty(masterRequestEntity.TrackCodeNavigation.SendEmailAfterTrackToUserTypes))
                    {
                        // The list is parsed with int.Parse, so an entry such as "3,,5" throws
                        // FormatException. With "3,5", user types 3 and 5 are each resolved for
                        // the request's employee.
                        var employeeTypes = masterRequestEntity.TrackCodeNavigation.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                        int? employeeType;
                        foreach (var emp in employeeTypes)
                        {
                            employeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(masterRequestEntity.EmployeeCode.GetValueOrDefault(), emp, null, "", "");
                            var employee = GetEmployeeByUserType(employeeType, emp, null);
                            if (employee == null && !masterRequestEntity.TrackCodeNavigation.SkippSendEmailAfterTrack)
                                throw new CustomException(WorkflowCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist);

                        }
                    }
                }

            }
            if (masterRequestEntity.RequestTypeCode != dto.RequestTypeCode)
                throw new CustomException(ValidationMessageRes.MsgRequestTypeNotValid);
            // The branches are chosen by the Approved value. A comment is required for refusal or
            // approval only when the request type demands it, and it is always required for an
            // inverse. Pending reaches the last branch and is refused whether or not a comment is
            // given.
            if (dto.Approved == (byte)Approved.Refused && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (_unitOfWork.WfCommenRepo.CheckSignatureRefusedComentMandatory(dto.RequestTypeCode))
                    throw new CustomException(WorkflowCommonRes.MsgSignatureRefusedComentMandatory);
            }
            else if (dto.Approved == (byte)Approved.Approved && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (_unitOfWork.WfCommenRepo.CheckSignatureApprovedComentMandatory(dto.RequestTypeCode))
                {
                    throw new CustomException(WorkflowCommonRes.MsgSignatureApprovedComentMandatory);
                }
            }
            else if (dto.Approved == (byte)Approved.Inverse && string.IsNullOrEmpty(dto.SignatureComment))
            {
                throw new CustomException(WorkflowCommonRes.SignatureCommentInverseRequired);
            }
            else if (dto.Approved == (byte)Approved.Pending)
                throw new CustomException(WorkflowCommonRes.ApprovedActionCantBePending);
            // The stored signature decides the result. A step already acted on, or one still
            // waiting on others, is refused before the user is compared, so the user check applies
            // only to a step that is pending.
            WfMasterRequestsSignatureDto signData = GetSignatureById(dto.MasterRequestSignatureCode);

            if (signData.Turn == (byte)WfTurns.SignatureActionTaken)
                throw new CustomException(WorkflowCommonRes.SignatureActionTaken);
            else if (signData.Turn == (byte)WfTurns.SignaturePendingTurnOfOthers)
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingYourTurn);
            else if (signData.UserCode != dto.UserCode)
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingInThisUser);
        }
        /// <summary>
        /// WhatsApp is sent only when the connection has the service and the request type sets
        /// AsyncWhatsAppMessage. In general-password mode, every recipient's Mobile in the passed
        /// list is overwritten with the alternate number, which changes the caller's EmployeeDto
        /// objects as well.
        /// </summary>
        private void SendWhatsAppMessage(WfMasterRequestDto requestDto, EmailTemplateDto emailTemplate, List<EmployeeDto> toMailingList, int userCode)
        {
            WfRequestType requestType = _unitOfWork.WfCommenRepo.GetRequestType(requestDto.RequestTypeCode);
            if (ApplicationContext.ConnectionManager.HasWhatsAppService && requestType.AsyncWhatsAppMessage)
            {
                if (SendMailData.IsGeneralPassword)
                {
                    string whatsAppAlternateMobileNumber = Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKey.WhatsAppAlternateMobileNumber)));
                    toMailingList.ForEach(x => { x.Mobile = whatsAppAlternateMobileNumber; });
                }


                int whatsappMessageSetting = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKey.SendWhatsAppMessageSetting)));
                MessageService.SendWhatsAppMessage((RequestType)requestDto.RequestTypeCode, requestDto.TrackCode, toMailingList, emailTemplate.MessageTemplate, requestDto.MasterRequestCode.GetValueOrDefault(), userCode, SendMailData.IsSendMail, whatsappMessageSetting, 0);
            }

        }
        /// <summary>
        /// Sends every mail that follows one signature and returns the user ids reached after the
        /// track. Once the request is no longer pending it sends after-track mails, then the owner
        /// mail when the type allows it and the creator's refusal mail. Last it mails either the
        /// next signer or, on an approval with no next signer, the creator. Each mail is also
        /// offered to WhatsApp.
        /// </summary>
        private async Task<List<int>> SendSignatureMail(WfMasterRequestsSignatureDto model, int userCode)
        {
            string alternateReceiveEmail = string.Empty;
            if (SendMailData.IsGeneralPassword)
            {
                alternateReceiveEmail = Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKey.AlternateReceiveEmail)));
            }
            var currentEmployee = GetEmployeeNameByUserId(model.UserCode);
            var masterRequestEntity = _unitOfWork.MasterRequestRepo.GetById(model.MasterRequestCode);
            WfMasterRequestDto requestDto = _mapper.Map<WfMasterRequestDto>(masterRequestEntity);
            WfRequestType requestType = _unitOfWork.WfCommenRepo.GetRequestType(requestDto.RequestTypeCode);
            List<int> usersNotifAfterTrack = new();
            EmailTemplateDto emailTemplateAfterTrackToUserTypes = new();
            List<Attachment> attachments = new List<Attachment>();
            // Request attachments come first. Once the request is Approved, the signature
            // attachments from GetAttachmentSigTomail are appended, and a null list is replaced
            // before appending.
            attachments = await CheckGetAttachmentTomail(requestDto, attachments);
            List<Attachment> reqsignatures = new List<Attachment>();
            if (requestDto.DepartmentApproval == (byte)departmentApproval.Approved)

           { 
             reqsignatures = GetAttachmentSigTomail(requestDto, model);
            if (reqsignatures != null)
                {
                    if (attachments == null)
                    {
                        attachments = new();
                    }
                    attachments.AddRange(reqsignatures);
                }
            }

            // Runs once the request has left Pending. The fixed SendEmailAfterTrack address is
            // mailed only on approval, as a one-entry list with just EMail set, using the track's
            // EmailAfterTrackTemplateCode.
            if (requestDto.DepartmentApproval != (int)departmentApproval.Pending)
            {
                WfTrack track = _unitOfWork.TrackRepo.GetById(requestDto.TrackCode);
                if (!string.IsNullOrEmpty(track.SendEmailAfterTrack) && requestDto.DepartmentApproval == (byte)departmentApproval.Approved)
                {
                    var employeeAfterTrack = new EmployeeDto();
                    employeeAfterTrack.EMail = track.SendEmailAfterTrack;
                    var toArray = new List<EmployeeDto> { employeeAfterTrack };

                    var emailTemplateAfterTrack = GetEmailTemplate(requestDto, (byte)mobileNotificationTypes.ApprovedRequest, currentEmployee, toArray, track.EmailAfterTrackTemplateCode);
                    UpdateMailingList(toArray, alternateReceiveEmail);
                    MessageService.SendMailWithEmbeddedImagesAsync((RequestType)requestDto.RequestTypeCode, requestDto.TrackCode, toArray, null, attachments, emailTemplateAfterTrack.Subject, emailTemplateAfterTrack.Body, model.MasterRequestCode, model.UserCode, SendMailData.IsSendMail);
                    SendWhatsAppMessage(requestDto, emailTemplateAfterTrack, toArray, model.UserCode);
                 
                }
                if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                {
                    // Same parsing as in ValidateSaveSignature. The lookup uses the request's
                    // employee and falls back to the signer's employee code when the request has
                    // none. A missing employee here throws after Commit, and SaveSignature's catch
                    // discards it.
                    var employeeTypes = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                    var employeeCode = requestDto.EmployeeCode ?? currentEmployee.EmployeeCode;
                    int? employeeType;
                    foreach (var emp in employeeTypes)
                    {
                        employeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(employeeCode, emp, null, "", "");
                        var employee = GetEmployeeByUserType(employeeType, emp, null);
                        if (employee == null && !track.SkippSendEmailAfterTrack)
                            throw new CustomException(WorkflowCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist);
                        if (employee != null)
                        {
                            // The request's own employee is mailed as an after-track user type
                            // only when the request type sends notices to the employee. The
                            // template depends on approval or refusal, and any other status sends
                            // an empty template.
                            if (requestType.SendNotifToEmployee || employee.EmployeeCode != employeeCode)
                            {
                                usersNotifAfterTrack.Add(employee.UserId);
                                var emailTemplateAfterTrackType = new EmailTemplateDto();
                                var toArray = new List<EmployeeDto> { employee };
                                if (requestDto.DepartmentApproval == (byte)departmentApproval.Approved)
                                {
                                    emailTemplateAfterTrackType = GetEmailTemplate(requestDto, (byte)mobileNotificationTypes.ApprovedRequest, currentEmployee, toArray, track.EmailUserTypeAfterTrackTemplateCode);
                                }
                                else if (requestDto.DepartmentApproval == (byte)departmentApproval.Refused)
                                {
                                    emailTemplateAfterTrackType = GetEmailTemplate(requestDto, (byte)mobileNotificationTypes.RefusedRequest, currentEmployee, toArray, track.EmailUserTypeRefusedAfterTrackTemplateCode);
                                }
                                UpdateMailingList(toArray, alternateReceiveEmail);
                                MessageService.SendMailWithEmbeddedImagesAsync((RequestType)requestDto.RequestTypeCode, requestDto.TrackCode, toArray, null, attachments, emailTemplateAfterTrackType.Subject, emailTemplateAfterTrackType.Body, model.MasterRequestCode, model.UserCode, SendMailData.IsSendMail);
                                SendWhatsAppMessage(requestDto, emailTemplateAfterTrackType, toArray, model.UserCode);
                                emailTemplateAfterTrackToUserTypes = emailTemplateAfterTrackType;
                            }

                        }

                    }
                    // Every collected user id gets one workflow notification built from the
                    // template of the last user type reached.
                    if (usersNotifAfterTrack.Count > 0)
                    {
                        SendWorkFlowNotificationToUser(model.SignatureDate.GetValueOrDefault(), requestDto.MasterRequestCode.GetValueOrDefault(), emailTemplateAfterTrackToUserTypes, usersNotifAfterTrack, model.UserCode);
                    }
                }
            }
            // The owner's user id stays null when the request has no employee, which makes the
            // creator checks below always true.
            int? ownerRequestUserId = null ;
            if (requestDto.EmployeeCode.HasValue)
                ownerRequestUserId = _unitOfWork.SecurityUserRepo.GetUserIdByEmployeeCode(requestDto.EmployeeCode.GetValueOrDefault());

                 // The owner's template follows the signer's decision, and an inverse keeps None.
                 // The direct workflow notification goes to the owner's user id only when the
                 // request is finished, either approved or refused, and the owner has a user
                 // account.
                 if (requestDto.EmployeeCode.HasValue && requestType.SendNotifToEmployee)
            {
                byte requestStatus = (byte)mobileNotificationTypes.None;
                if (model.Approved == (byte)Approved.Approved)
                    requestStatus = (byte)mobileNotificationTypes.ApprovedRequest;
                else if (model.Approved == (byte)Approved.Refused)
                    requestStatus = (byte)mobileNotificationTypes.RefusedRequest;

                EmployeeDto employeeTo = MapFromEmployee(_unitOfWork.EmployeeRepo.GetEmployeeTargetByEmployee(requestDto.EmployeeCode));
                var toMailingList = new List<EmployeeDto> { employeeTo };
                EmailTemplateDto emailTemplate = GetEmailTemplate(requestDto, requestStatus, currentEmployee, toMailingList);
                UpdateMailingList(toMailingList, alternateReceiveEmail);
                MessageService.SendMailWithEmbeddedImagesAsync((RequestType)requestDto.RequestTypeCode, requestDto.TrackCode, toMailingList, null, attachments, emailTemplate.Subject, emailTemplate.Body, model.MasterRequestCode, model.UserCode, SendMailData.IsSendMail);
                SendWhatsAppMessage(requestDto, emailTemplate, toMailingList, model.UserCode);
                
                if (requestDto.DepartmentApproval == (byte)departmentApproval.Approved || requestDto.DepartmentApproval == (byte)departmentApproval.Refused)
                {
                    if (employeeTo.UserId > 0)
                    {
                        List<int> direct = new List<int>();
                        direct.Add(ownerRequestUserId.GetValueOrDefault());
                        SendWorkFlowNotificationToUser(model.SignatureDate.GetValueOrDefault(), requestDto.MasterRequestCode.GetValueOrDefault(), emailTemplate, direct, model.UserCode);
                    }
                }
            }
            //Send Notification to Requestor if the request refused
            if (model.Approved == (byte)Approved.Refused)
            {
                // The creator is mailed only when the creator is not the owner. For example, with
                // owner user 12 and creator 12 no mail is sent, with creator 30 user 30 is mailed,
                // and with no owner the creator is always mailed.
                if (ownerRequestUserId != requestDto.CreatedBy || ownerRequestUserId == null )
                {
                    var employeeCreator = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)UserTypes.Requestor, requestDto.CreatedBy, "", "");
                    var toMailingList = new List<EmployeeDto> { GetEmployeeByUserType(employeeCreator, (int)UserTypes.Requestor, requestDto.CreatedBy) };
                    EmailTemplateDto emailTemplate = GetEmailTemplate(requestDto, (byte)mobileNotificationTypes.RefusedRequest, currentEmployee, toMailingList);
                    UpdateMailingList(toMailingList, alternateReceiveEmail);
                    MessageService.SendMailWithEmbeddedImagesAsync((RequestType)requestDto.RequestTypeCode, requestDto.TrackCode, toMailingList, null, attachments, emailTemplate.Subject, emailTemplate.Body, model.MasterRequestCode, model.UserCode, SendMailData.IsSendMail);
                    SendWhatsAppMessage(requestDto, emailTemplate, toMailingList, model.UserCode);
                }
            }

            // A nonzero userCode means another step is pending, so the next signer is resolved as
            // a Requestor-type user from that code and mailed. Only when no one is next does an
            // approval mail the creator, so intermediate approvals do not mail the creator here.
            if (userCode != 0)
            {
                var employee = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)UserTypes.Requestor, userCode, "", "");
                var toMailingList = new List<EmployeeDto> { GetEmployeeByUserType(employee, (int)UserTypes.Requestor, userCode) };
                EmailTemplateDto emailTemplate = GetEmailTemplate(requestDto, (byte)mobileNotificationTypes.RequestSignature, currentEmployee, toMailingList);
                UpdateMailingList(toMailingList, alternateReceiveEmail);
                MessageService.SendMailWithEmbeddedImagesAsync((RequestType)requestDto.RequestTypeCode, requestDto.TrackCode, toMailingList, null, attachments, emailTemplate.Subject, emailTemplate.Body, model.MasterRequestCode, model.UserCode, SendMailData.IsSendMail);
                SendWhatsAppMessage(requestDto, emailTemplate, toMailingList, model.UserCode);
            }
            else if (model.Approved == (byte)Approved.Approved)
            {
                if (ownerRequestUserId != requestDto.CreatedBy || ownerRequestUserId == null)
                {
                    var employeeCreator = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)UserTypes.Requestor, requestDto.CreatedBy, "", "");
                    var toMailingList = new List<EmployeeDto> { GetEmployeeByUserType(employeeCreator, (int)UserTypes.Requestor, requestDto.CreatedBy) };
                    EmailTemplateDto emailTemplate = GetEmailTemplate(requestDto, (byte)mobileNotificationTypes.ApprovedRequest, currentEmployee, toMailingList);
                    UpdateMailingList(toMailingList, alternateReceiveEmail);
                    MessageService.SendMailWithEmbeddedImagesAsync((RequestType)requestDto.RequestTypeCode, requestDto.TrackCode, toMailingList, null, attachments, emailTemplate.Subject, emailTemplate.Body, model.MasterRequestCode, model.UserCode, SendMailData.IsSendMail);
                    SendWhatsAppMessage(requestDto, emailTemplate, toMailingList, model.UserCode);
                }
            }

            return usersNotifAfterTrack;
        }
        /// <summary>
        /// The parameter is passed to the repository's GetPrevSignatureById as it stands, and the
        /// result is mapped to a DTO.
        /// </summary>
        public WfMasterRequestsSignatureDto GetPrevSignatureById(int masterRequestCode)
        {
            return _mapper.Map<WfMasterRequestsSignatureDto>(_unitOfWork.MasterRequestRepo.GetPrevSignatureById(masterRequestCode));
        }

        /// <summary>
        /// Rebuilds the signature chain of an existing request. The financial hierarchy code and
        /// the new section code are taken from the payment and transfer details when present, and
        /// are empty strings otherwise. The mail list the builders return is discarded, so no mail
        /// is sent, and one Commit saves the result.
        /// </summary>
        public void RemoveAndAddSignatureByRequestCode(int masterRequestCode, int actionBy)
        {
            _unitOfWork.LogData = LogData;

            WfMasterRequest masterRequest = _unitOfWork.MasterRequestRepo.GetById(masterRequestCode);
            string financialHirarchyCode = string.Empty;
            if (masterRequest.FinancialPaymentHrRequestNavigations != null)
            {
                financialHirarchyCode = masterRequest.FinancialPaymentHrRequestNavigations.HirarchyCode;
            }
            string hrnewSectionCode = string.Empty;
            if (masterRequest.TransferRequestNavigations != null)
            {
                hrnewSectionCode = masterRequest.TransferRequestNavigations.NewSectionCode;
            }
            if (masterRequest.RequestTypeCode == (int)RequestType.RenewContractRequest)
                SaveRenewContractRequestSignatures(masterRequest, true, out List<EmployeeDto> lstMailAddresses, financialHirarchyCode, hrnewSectionCode);
            else
                SaveRequestSignatures(masterRequest, true, out List<EmployeeDto> lstMailAddresses, null, financialHirarchyCode, hrnewSectionCode);
            _unitOfWork.Commit();


        }

        /// <summary>
        /// Auto-approves each listed signature through the full SaveSignature path, so all of its
        /// checks and notices apply. Each id is handled in its own try block, so one failure is
        /// dropped and the loop goes on. The (int) cast is unchecked by default, so ids must fit in
        /// an int.
        /// </summary>
        public async Task AutoApprovedSignature(List<long> signatureIdz, int reqyestType, Models.Workflow.General.RequestSignature signature)
        {
            foreach (long id in signatureIdz)
            {
                try
                {
                    var entity = _unitOfWork.MasterRequestRepo.GetSignatureById((int)id);
                    // LogData is set per signature before SaveSignature, which hands it to the
                    // unit of work as its first step.
                    LogData = HeaderData.CreateAutoApproveRequestLogData(entity.UserCode, (int)Helper.Constants.AdminAuthorizations.AutoAppoveRequestPermissionKey);
                    // For contract renewals, only signatures marked IsRecommandOnly are
                    // auto-approved; the rest are skipped.
                    if (reqyestType == (int)RequestType.RenewContractRequest && !entity.IsRecommandOnly)
                        continue;
                    entity.SignatureDate = signature.SignatureDate;
                    entity.SignatureTime = signature.SignatureTime;
                    entity.SignatureDateHijri = signature.SignatureDateHijri;
                    entity.Turn = signature.Turn;
                    entity.Approved = signature.Approved;
                    entity.SignatureComment = signature.SignatureComment;
                    // The DTO keeps the stored signature's own user and request codes with the
                    // shared decision fields applied. The user comparison in ValidateSaveSignature
                    // therefore checks the signature's user against itself.
                    var masterRequestsSignatureDto = _mapper.Map<WfMasterRequestsSignature, WfMasterRequestsSignatureDto>(entity);
                    masterRequestsSignatureDto.RequestTypeCode = reqyestType;
                    await SaveSignature(masterRequestsSignatureDto);
                }
                catch (Exception e)
                {
                }
            }
        }
    }
}
