/*
 * Handles loan requests in an approval workflow: listing and reading them, validating and saving
 * new or edited requests, building their chain of approval signatures from a track, removing and
 * cancelling them, and sending mail and mobile notifications about them. A save runs
 * SaveLoanRequest, which checks privilege and track, runs ValidateLoanRequest and its
 * category-specific checks, fills derived fields in SetLoanExtraProp, then calls Add or Edit;
 * those pick SaveGuarantorEmployee or SaveLoanRequestSignatures for the signature chain before the
 * unit of work is committed, after which attachments are saved and mail is sent. Repository access
 * goes through the shared _unitOfWork, and Remove, SaveLoanRequest and CancelRequest assign
 * LogData to it before changing anything. The salary base and loan ceilings that validation
 * enforces are recomputed separately by GetMaxAllowLoanAmount and
 * GetLoanAnnualMaximumExceedAmount, so a change to a limit rule has to be made in each of these
 * places.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.FinancialRequests;
using BLL.Workflow.AppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DALTATO.Dapper;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Extensions;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.FinancialRequests.Dto;
using Models.Workflow.FinancialRequests.Resource;
using Models.Workflow.Resource;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Tafqit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices.FinancialRequests
{
    /// <summary>
    /// Inherits the shared workflow helpers used below (request files, attachments, closing-period
    /// check, signature links, user lookups, mail and notification sending) from
    /// WFCommonRequestFunctions; _razorTemplateEngine, used in template rendering, is the base's
    /// member.
    /// </summary>
    public class LoanRequestAppService : WFCommonRequestFunctions, ILoanRequestAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Used only for GetMonthsBetween in the hiring-length checks of the employee and of a
        /// guarantor.
        /// </summary>
        private readonly IWfCommonAppService _wfCommonAppService;

        /// <summary>
        /// Stores all three collaborators; the base receives the same unit of work, mapper and
        /// Razor engine, so this class and its base work on one unit of work instance.
        /// </summary>
        public LoanRequestAppService(IUnitOfWork unitOfWork,
                                     IMapper mapper
            , IWfCommonAppService wfCommonAppService
            , IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _wfCommonAppService = wfCommonAppService;
        }

        /// <summary>
        /// Overload without IWfCommonAppService; it stores only the unit of work and mapper.
        /// </summary>
        public LoanRequestAppService(IUnitOfWork unitOfWork,
                                    IMapper mapper
            , IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Builds one page of the loan request grid: the search DTO is mapped to the repository's
        /// search model, each row is projected with names chosen by the current language, and the
        /// projection is paged with ToPagingResult using the caller's paging request.
        /// </summary>
        public PagingResult<LoanRequestGridDto> GetAll(RequestSearchDto search)
        {
            var srchModel = _mapper.Map<RequestSearchModel>(search);

            // Reads the DisplayUserName flag of the loan request type straight from the branch
            // database with Dapper; FirstOrDefault yields 0 when no row matches. With 0, the
            // pending approver in UserPendingName is shown by the name of the employee linked to
            // the user when one exists, otherwise by the user's own name; any other value always
            // uses the user's own name.
            var displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString,
                                                        string.Format("SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={0}", (int)RequestType.LoanRequest)).FirstOrDefault();

            // HaveAnyApproval turns true as soon as any signature is approved or rejected, the
            // same test Remove and ValidateLoanRequest use to block changes. UserPendingName is
            // filled only while DepartmentApproval is still NotPending, taking the first signature
            // with Turn 0 that is NotPending; otherwise it is empty. TrackCanceledExist is queried
            // per row, and IsEdit is true only for rows created by the searching user.
            var pagingResult = _unitOfWork.LoanRequestRepo.GetAll(srchModel)
                                .Select(p => new LoanRequestGridDto
                                {
                                    EmployeeId = p.EmployeeId,
                                    EmployeeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.EmployeeCodeNavigation.ArabicName : p.EmployeeCodeNavigation.Name,
                                    RecordAddBy = p.RecordAddBy,
                                    LoanTypeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.LoanTypeCodeNavigation.Arabic_Name : p.LoanTypeCodeNavigation.Name,
                                    LoanAmount = p.LoanAmount,
                                    MainType = p.MainType,
                                    LoanRequestId = p.LoanRequestId,
                                    RequestDate = p.RequestDate,
                                    LoanTypeCode = p.LoanTypeCode,
                                    LoanCategoryCode = p.LoanTypeCodeNavigation.LoanCategoryCode,
                                    DepartmentApproval = p.DepartmentApproval,
                                    RequestStatusName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WfRequestStatus.RequestStatusName : p.WfRequestStatus.RequestStatusNameEn,
                                    HRApproval = p.HRApproval,
                                    RecordAddDate = p.RecordAddDate,
                                    NumberOfInstallments = p.NumberOfInstallments,
                                    RequestReason = p.RequestReason,
                                    HaveAnyApproval = p.LoanRequestSignatures.Any(s => s.Approved == (byte)RequestStatus.Approved || s.Approved == (byte)RequestStatus.Rejected),
                                    Closed = p.Closed != null ? p.Closed.Value : false,
                                    UserPendingName = p.DepartmentApproval != (byte)RequestStatus.NotPending
                                                    ? string.Empty
                                                    : p.LoanRequestSignatures.Where(w => w.Turn == 0 && w.Approved == (byte)RequestStatus.NotPending)
                                                                             .Select(m => ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                                                                                     ? (displayUserName == 0 && m.UserCodeNavigation.EmployeeCodeNavigation != null ? m.UserCodeNavigation.EmployeeCodeNavigation.ArabicName : m.UserCodeNavigation.Arabic_Name)
                                                                                     : (displayUserName == 0 && m.UserCodeNavigation.EmployeeCodeNavigation != null ? m.UserCodeNavigation.EmployeeCodeNavigation.Name : m.UserCodeNavigation.Name)).FirstOrDefault(),
                                    TrackCanceledExist = _unitOfWork.LoanRequestRepo.TrackCanceledExist(p.LoanRequestId),
                                    IsEdit = p.RecordAddBy == search.SrchUserId ? true : false
                                })
                                .ToPagingResult(search.PagingRequest);
            // An empty result is reported by throwing NotExistException rather than by returning
            // an empty page.
            if (pagingResult.Count == 0)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return pagingResult;
        }

        /// <summary>
        /// Builds the full detail view of one request: beyond the request row it loads the loan
        /// type, the track, employee information and the name of the employee's general type, then
        /// picks names by current language. TotalSalary comes from GetTotalSalaryForEmployee with
        /// the viewing userCode, so it is 0 unless that user holds a full option over the employee.
        /// Attachments come from GetRequestFilesWithAttachments.
        /// </summary>
        public LoanRequestDto GetDetails(long id, int userCode)
        {
            var loanRequest = _unitOfWork.LoanRequestRepo.GetDetails(id);
            if (loanRequest == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            LoanType loanType = _unitOfWork.LoanTypeRepo.GetById(loanRequest.LoanTypeCode);
            WfTrack track = _unitOfWork.TrackRepo.GetById(loanRequest.TrackCode);
            EmployeeInfo employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(loanRequest.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage);
            EmployeeInfoOutPutDto employeeInfo = _mapper.Map<EmployeeInfoOutPutDto>(employee);
            // A missing GeneralTypeCode is passed as 0.
            string generalTypeName = _unitOfWork.EmployeeRepo.GetEmployeeGeneralTypeName((int)loanRequest.EmployeeCodeNavigation.GeneralTypeCode.GetValueOrDefault(), ApplicationContext.AppConfiguration.CurrentLanguage);

            // Each split detail gets DiscountValue as its percentage share of the loan amount,
            // computed as LoanPercentage / 100 * LoanAmount; signatures are carried with only
            // their ids and step numbers.
            var res = new LoanRequestDto
            {
                LoanRequestId = loanRequest.LoanRequestId,
                EmployeeId = loanRequest.EmployeeId,
                EmployeeName = (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic) ? loanRequest.EmployeeCodeNavigation.ArabicName : loanRequest.EmployeeCodeNavigation.Name,
                PositionName = (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic) ? employeeInfo.PositionNameAr : employeeInfo.Name,
                SectionName = employeeInfo.SectionName,
                LocationName = employeeInfo.LocationName,
                DepartmentName = employeeInfo.DepartmentName,

                AddByName = (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic) ? loanRequest.CreatedByNavigation.Arabic_Name : loanRequest.CreatedByNavigation.Name,
                DepartmentApprovalName = (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic) ? loanRequest.WfRequestStatus.RequestStatusName : loanRequest.WfRequestStatus.RequestStatusNameEn,
                HaveAnyApproval = loanRequest.LoanRequestSignatures.Any(s => s.Approved == (byte)RequestStatus.Approved || s.Approved == (byte)RequestStatus.Rejected),

                LoanTypeName = (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic) ? loanType.Arabic_Name : loanType.Name,
                RequestDate = loanRequest.RequestDate,
                LoanTypeCode = loanRequest.LoanTypeCode,
                RequestDateHijri = loanRequest.RequestDateHijri,
                NumberOfInstallments = loanRequest.NumberOfInstallments,
                LoanAmount = loanRequest.LoanAmount,
                RequestReason = loanRequest.RequestReason,
                RecordAddDate = loanRequest.RecordAddDate,
                HRApprovalComment = loanRequest.HRApprovalComment,
                MainType = loanRequest.MainType,
                RecordAddBy = loanRequest.RecordAddBy,
                TrackIsOrdered = track.IsOrdered,
                TrackCode = loanRequest.TrackCode,
                TrackName = (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic) ? track.TrackName : track.TrackNameEn,
                TotalSalary = GetTotalSalaryForEmployee(userCode, loanRequest.LoanTypeCode, loanRequest.EmployeeId),
                GeneralTypeName = generalTypeName,

                LoanRequestSplitDetails = loanRequest.LoanRequestSplitDetails.Select(x => new LoanRequestSplitDetailDto
                {
                    LoanRequestId = x.LoanRequestId,
                    LoanPercentage = x.LoanPercentage,
                    CalculateNumber = x.CalculateNumber,
                    IsInstallment = x.IsInstallment,
                    MaxInstallmentsCount = x.MaxInstallmentsCount,
                    InstallmentsCount = x.InstallmentsCount,
                    Period = x.Period,
                    PYear = x.PYear,
                    DiscountValue = x.LoanPercentage / 100 * loanRequest.LoanAmount
                }).ToList(),
                LoanRequestSignatures = loanRequest.LoanRequestSignatures.Select(x => new LoanRequestSignatureDto
                {
                    LoanRequestSignatureId = x.LoanRequestSignatureId,
                    LoanRequestId = x.LoanRequestId,
                    StepNumber = x.StepNumber,
                }).ToList(),
                RequestsFiles = GetRequestFilesWithAttachments(loanRequest)
            };

            return res;
        }

        /// <summary>
        /// Fetches the request files stored for this request id under the loan request type through
        /// the inherited GetRequestsFiles, and maps them to DTOs.
        /// </summary>
        private List<RequestsFileDto> GetRequestFilesWithAttachments(LoanRequest loanRequest)
        {
            var files = GetRequestsFiles(loanRequest.LoanRequestId, (int)RequestType.LoanRequest);
            return _mapper.Map<List<RequestsFileDto>>(files);
        }

        /// <summary>
        /// Plain AutoMapper copy of the stored request plus its files; unlike GetDetails it adds no
        /// language-chosen names, track data or salary.
        /// </summary>
        public LoanRequestDto GetById(long id)
        {
            var model = _unitOfWork.LoanRequestRepo.GetById(id);
            if (model == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            var res = _mapper.Map<LoanRequestDto>(model);
            res.RequestsFiles = GetRequestFilesWithAttachments(model);
            return res;
        }

        /// <summary>
        /// Loads through GetWithOutSigById and maps without attaching files; a missing request
        /// throws NotExistException.
        /// </summary>
        public LoanRequestDto GetWithOutSigById(long id)
        {
            var model = _unitOfWork.LoanRequestRepo.GetWithOutSigById(id);
            if (model != null)
                return _mapper.Map<LoanRequestDto>(model);
            throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
        }

        /// <summary>
        /// Deletes a request nobody has acted on. Only the creator may remove it, and only while no
        /// signature is approved or rejected; otherwise CustomException with
        /// MsgCantDeleteRequestHaveAction. The result is the value returned by Commit.
        /// </summary>
        public async Task<int> Remove(long id, int actionBy)
        {
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.LoanRequestRepo.GetById(id);
            if (entity == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            if (entity.LoanRequestSignatures.Any(s => s.Approved == (byte)RequestStatus.Approved || s.Approved == (byte)RequestStatus.Rejected) || entity.RecordAddBy != actionBy)
            {
                throw new CustomException(WorkflowCommonRes.MsgCantDeleteRequestHaveAction);
            }


            // The request and its request-file records are removed before Commit, while the
            // attachment files are removed only after Commit returned, so a commit that throws
            // leaves the attachments in place.
            _unitOfWork.LoanRequestRepo.Remove(entity);
            RemoveOldRequestsFiles(id, (int)RequestType.LoanRequest);
            var result = _unitOfWork.Commit();
            await RemoveAttachmentListFiles((int)RequestType.LoanRequest, id);
            // The mail is built from the entity object still held in memory, including its loaded
            // signatures, after its removal was committed.
            SendDeleteRequestMail(actionBy, entity);
            return result;
        }

        /// <summary>
        /// Sends the deleted-request mail with the DeleteReqRequestForHr template to a single
        /// recipient, the user on the first signature in the request's loaded collection. The data
        /// object carries both language variants of the request type, department, section, position
        /// and employee names, plus the track code and the add date as RequestDate; actionBy is
        /// passed on as the acting user.
        /// </summary>
        private void SendDeleteRequestMail(int actionBy, LoanRequest entity)
        {
            var mailingList = new List<EmployeeDto>();

            // Only the first signature of the collection decides the recipient; its order is
            // whatever the repository loaded.
            var firstReqSign = entity.LoanRequestSignatures.FirstOrDefault();
            var httpEmployeeInfo = _unitOfWork.SecurityUserRepo.GetEmployeeByUserCode(firstReqSign.UserId);
            var user = _mapper.Map<EmployeeDto>(httpEmployeeInfo);

            EmployeeInfo employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(entity.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage);
            mailingList.Add(user);

            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)DAL.Workflow.RequestType.LoanRequest);
            var requestTypedto = _mapper.Map<WfRequestTypeDto>(requestType);
            var data = new DataToSendToForDeletedRequest();
            data.RequestTypeNameEn = requestTypedto.RequestTypeNameEn;
            data.RequestTypeName = requestTypedto.RequestTypeName;
            data.trackCode = entity.TrackCode;
            data.RequestTypeId = (int)RequestType.LoanRequest;
            data.RequestDate = entity.RecordAddDate;
            data.DepartmentName = employee.DepartmentName;
            data.DepartmentNameAr = employee.DepartmentNameAr;
            data.SectionNameAr = employee.SectionNameAr;
            data.SectionName = employee.SectionName;
            data.PositionNameAr = employee.PositionNameAr;
            data.PositionName = employee.PositionName;
            data.EmployeeName = employee.English_Name;
            data.EmployeeNameAr = employee.Arabic_Name;
            data.EmployeeCode = employee.EmployeeCode.ToString();
            DeletedRequestSendMail(data, actionBy, mailingList, EmailTemplateCodes.DeleteReqRequestForHr);
        }

        /// <summary>
        /// Creates or updates a request. Attachments are checked first, then the creator's
        /// privilege over the employee, then the track, then ValidateLoanRequest; a request with
        /// LoanRequestId goes to Edit, one without goes to Add. Errors raised inside the try block
        /// reach callers as CustomException. After the database work, attachments are saved under
        /// the request id, which Add fills in, and mail is sent unless DisplayFromSig remained set.
        /// </summary>
        public async Task SaveLoanRequest(LoanRequestDto loanRequest, string countryCode, long id = 0)
        {
            CheckAttachmentListFiles(loanRequest.RequestsFiles);
            _unitOfWork.LogData = LogData;
            int actionBy = 0;
            var lstMailAddress = new List<EmployeeDto>();

            try
            {
                // The privilege check uses the country code from the connection manager and the
                // creator's user code; the countryCode parameter is used only to spell out the
                // amount in SetLoanExtraProp.
                if (!_unitOfWork.WfCommenRepo.CheckEmployeePrivilageRequest(loanRequest.RecordAddBy, new List<int> { loanRequest.EmployeeId }, ApplicationContext.ConnectionManager.CountryCode, 1))
                    throw new CustomException(WorkflowCommonRes.MsgCantAddRequestForThisEmployee);

                // A TrackCode of 0 means none was chosen: the employee's assigned track for loan
                // requests is taken, and when the employee has none either (0 again) the save
                // fails with TrackCodeRequired.
                if (loanRequest.TrackCode == 0)
                {
                    var employeeTrackCode = _unitOfWork.WfEmployeeTrackRepo.GetEmployeeTrackCode(loanRequest.EmployeeId, (int)RequestType.LoanRequest);
                    loanRequest.TrackCode = employeeTrackCode != 0 ? employeeTrackCode : throw new CustomException(WorkflowCommonRes.TrackCodeRequired);
                }
                // ValidateLoanRequest returns true on its only non-throwing path, so this branch
                // runs whenever validation passes; it may also have cleared DisplayFromSig and
                // PYear on the DTO, which later steps read.
                if (ValidateLoanRequest(loanRequest))
                {
                    // SetLoanExtraProp runs before the Hijri defaults below, so where it replaces
                    // RequestDateHijri the empty-check that follows leaves that value alone.
                    SetLoanExtraProp(loanRequest, countryCode);
                    // Hijri dates supplied by the client are kept; only empty ones are computed
                    // from the Gregorian dates.
                    if (string.IsNullOrEmpty(loanRequest.RequestDateHijri))
                    {
                        loanRequest.RequestDateHijri = DateUtilities.ConvertDateToHijri(loanRequest.RequestDate, 0);
                    }
                    if (string.IsNullOrEmpty(loanRequest.AddDateHijri))
                    {
                        loanRequest.AddDateHijri = DateUtilities.ConvertDateToHijri(loanRequest.RecordAddDate, 0);
                    }

                    LoanTypeDetials loanTypeDetail = _unitOfWork.LoanTypeRepo.GetLoanTypeDetails(loanRequest.LoanTypeCode);
                    // The presence of LoanRequestId selects the path. For an edit the acting user
                    // is RecordLastChangeBy (0 when missing); for a new request it is the creator.
                    if (loanRequest.LoanRequestId.HasValue)
                    {
                        actionBy = loanRequest.RecordLastChangeBy.GetValueOrDefault();
                        lstMailAddress = Edit(loanRequest, loanTypeDetail);

                    }

                    else
                    {
                        actionBy = loanRequest.RecordAddBy;
                        lstMailAddress = Add(loanRequest, loanTypeDetail);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message of the caught exception is carried into the new
                // CustomException.
                throw new CustomException(ex.Message.ToString());
            }

            // Runs after the try block, so for a new request it uses the id Add copied back after
            // its commit.
            SaveAttachmentListFiles(loanRequest.RequestsFiles, loanRequest.LoanRequestId.GetValueOrDefault(), (int)RequestType.LoanRequest, true);

            // DisplayFromSig, as left by ValidateLoanRequest, suppresses the mail; the recipients
            // are those gathered while building the signature chain.
            if (!loanRequest.DisplayFromSig)
                SendMail(loanRequest, actionBy, lstMailAddress, EmailTemplateCodes.AddingRequestAsPowerOfAttorney);
        }

        /// <summary>
        /// Fills fields derived on the server: the amount spelled out via Tafqit in modes 1 and 2
        /// for the caller's country, stored as the Arabic and English amount texts; LoanBandCode
        /// copied from the loan type; and, for loan type code 2 whose first details row does not
        /// allow editing the date, RequestDateHijri recomputed from RequestDate so a client-sent
        /// Hijri date is replaced.
        /// </summary>
        private void SetLoanExtraProp(LoanRequestDto loanRequest, string countryCode)
        {
            loanRequest.LoanArabicAmount = Tafqit.Convert(Convert.ToDecimal(loanRequest.LoanAmount), 1, countryCode);
            loanRequest.LoanEnglishAmount = Tafqit.Convert(Convert.ToDecimal(loanRequest.LoanAmount), 2, countryCode);

            // Only the first LoanTypeDetialsNavigation entry is read.
            var loanTypeDetail = _unitOfWork.LoanTypeRepo.GetById(loanRequest.LoanTypeCode);
            var loanTypeDetails = loanTypeDetail.LoanTypeDetialsNavigation.FirstOrDefault();

            if (loanRequest.LoanTypeCode == 2 && (!loanTypeDetails.CanEditLoanDate))
                loanRequest.RequestDateHijri = DateUtilities.ConvertDateToHijri(loanRequest.RequestDate, 0);

            loanRequest.LoanBandCode = loanTypeDetail.LoanBandCode;

        }

        /// <summary>
        /// Inserts a new request. The DTO is mapped to an entity and added; the signature chain is
        /// then built by SaveGuarantorEmployee when a guarantor is given and the loan type requires
        /// guarantor approval, otherwise by SaveLoanRequestSignatures, both with isAdd true so the
        /// chain is built regardless of the modification setting. Returns the recipients those
        /// methods collected.
        /// </summary>
        private List<EmployeeDto> Add(LoanRequestDto model, LoanTypeDetials loanTypeDetail)
        {
            List<EmployeeDto> lstMailAddress;
            List<int> usrIds;
            var loanRequest = _mapper.Map<LoanRequest>(model);
            _unitOfWork.LoanRequestRepo.Add(loanRequest);

            if (model.GuarantorCode != null && loanTypeDetail.GuarantorApprovalRequired)
            {
                SaveGuarantorEmployee(loanRequest, true, out lstMailAddress, out usrIds);
            }
            else
            {
                SaveLoanRequestSignatures(loanRequest, true, out lstMailAddress, out usrIds);
            }
            // Commit precedes reading LoanRequestId, so the id copied back to the DTO is the one
            // the save produced; request files and the mobile notification both use it.
            _unitOfWork.Commit();
            model.LoanRequestId = loanRequest.LoanRequestId;
            SaveRequestsFiles(model);

            // Requests from mobile also get a push notification to the first signers in usrIds,
            // pointing at the signature id returned for the first signature; SendNotification
            // builds the same payload.
            if (model.IsFromMobile)
            {
                var first_approval_sigId = _unitOfWork.LoanRequestSignatureRepo.GetSignatureIdForNotificationFirstSign(model.LoanRequestId.GetValueOrDefault());
                var firebaseNotificationModel = new FirebaseNotificationCommenDto()
                {
                    UserIdz = usrIds,
                    RequestType = (byte)((int)RequestType.LoanRequest),
                    MailingList = lstMailAddress,
                    NotificationTemplateCode = (int)NotificationTemplateCodes.RequestFirstSignatureNotification,
                    FirebaseRequestDataDto = new FirebaseRequestDataDto
                    {
                        RequestId = model.LoanRequestId.GetValueOrDefault(),
                        SignatureId = first_approval_sigId,
                        RequestType = (byte)((int)RequestType.LoanRequest),
                        RequestStatus = (byte)RequestStatus.NotPending
                    }
                };
                SendFirebaseNotification(model, firebaseNotificationModel);
            }

            return lstMailAddress;
        }

        /// <summary>
        /// Stamps every attached file with the loan request type and the request id before mapping
        /// them to entities and handing them to AddLoanRequestsFiles. With a null or empty list the
        /// stamping is skipped and the list is mapped as it is.
        /// </summary>
        private void SaveRequestsFiles(LoanRequestDto model)
        {
            if (model.RequestsFiles?.Count > 0)
                model.RequestsFiles.ForEach(p =>
                {
                    p.RequestTypeCode = (byte)RequestType.LoanRequest;
                    p.RequestId = model.LoanRequestId;
                });
            var requestFiles = _mapper.Map<List<RequestsFileDto>, List<RequestsFile>>(model.RequestsFiles);
            AddLoanRequestsFiles(requestFiles);
        }

        /// <summary>
        /// Public pass-through to the repository's AddRequestsFiles.
        /// </summary>
        public void AddLoanRequestsFiles(List<RequestsFile> requestsFiles)
        {
            _unitOfWork.LoanRequestRepo.AddRequestsFiles(requestsFiles);
        }

        /// <summary>
        /// Updates a stored request. The DTO is mapped and passed to the repository's Edit, old
        /// request-file records are removed and new ones added from the DTO, then one Commit at the
        /// end. Signatures are rebuilt only when DisplayFromSig is false, and because isAdd is
        /// false the rebuild creates signatures only when the
        /// WFDeleteSignatureAndAddInRequestModified setting is on; otherwise it only returns
        /// recipients. With DisplayFromSig set the returned list is empty.
        /// </summary>
        private List<EmployeeDto> Edit(LoanRequestDto model, LoanTypeDetials loanTypeDetail)
        {
            var loanRequest = _mapper.Map<LoanRequest>(model);
            _unitOfWork.LoanRequestRepo.Edit(loanRequest);

            // Removing the old request-file records before SaveRequestsFiles adds the DTO's list
            // makes an edit replace the file set rather than append to it.
            RemoveOldRequestsFiles(loanRequest.LoanRequestId, (int)RequestType.LoanRequest);

            List<EmployeeDto> lstMailAddress = new List<EmployeeDto>();
            if (!model.DisplayFromSig)
            {
                List<int> usrIds;
                if (model.GuarantorCode != null && loanTypeDetail.GuarantorApprovalRequired)
                    SaveGuarantorEmployee(loanRequest, false, out lstMailAddress, out usrIds);
                else
                {
                    SaveLoanRequestSignatures(loanRequest, false, out lstMailAddress, out usrIds);
                }
            }

            SaveRequestsFiles(model);
            _unitOfWork.Commit();
            return lstMailAddress;
        }
        /// <summary>
        /// Renders the mail template for a request. The template is looked up by template code and
        /// the requesting employee's level (0 when the level is missing); the body is rendered with
        /// Razor over the fields from GetTemplateFields, which include a signature link for this
        /// request. The signatory is userCode's security user, described by its linked employee
        /// when one exists.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForRequest(LoanRequestDto loanRequest, EmailTemplateCodes emailTemplateCodes, List<EmployeeDto> lstMailAddresses, int userCode)
        {
            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(loanRequest.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage);
            var securityUser = _unitOfWork.SecurityUserRepo.GetById(userCode);
            var currentEmployee = _unitOfWork.EmployeeRepo.GetById(securityUser.EmployeeCode.GetValueOrDefault());
            var emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode.GetValueOrDefault());
            var model = _mapper.Map<EmailTemplateDto>(emailTemplate);
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)DAL.Workflow.RequestType.LoanRequest);
            var requestTypedto = _mapper.Map<WfRequestTypeDto>(requestType);
            var fields = GetTemplateFields(GetSignatureLink(requestTypedto, loanRequest.LoanRequestId.GetValueOrDefault()), loanRequest, lstMailAddresses, employee, securityUser, currentEmployee);

            model.Body = _razorTemplateEngine.RazorParse(model.Body, fields);
            // The short message text is rendered only when present, then stripped of HTML for
            // plain-text use.
            if (!string.IsNullOrEmpty(model.MessageTemplate))
            {
                model.MessageTemplate = _razorTemplateEngine.RazorParse(model.MessageTemplate, fields);
                model.MessageTemplate = _razorTemplateEngine.HTMLStripper(model.MessageTemplate);
            }
            // SubjectAppendCode appends the employee's Arabic or English name after a space, so
            // with EMP_En a subject "Loan request" becomes "Loan request" plus a space and the
            // English name. Any other code still appends the space, followed by an empty string.
            if (model.SubjectAppendCode != null)
            {
                string subjectAppendWith = string.Empty;
                switch ((DAL.Workflow.SubjectAppendItems)model.SubjectAppendCode)
                {
                    case DAL.Workflow.SubjectAppendItems.EMP_Ar:
                        subjectAppendWith = employee.Arabic_Name;
                        break;
                    case DAL.Workflow.SubjectAppendItems.EMP_En:
                        subjectAppendWith = employee.English_Name;
                        break;
                }

                model.Subject = model.Subject + " " + subjectAppendWith;
            }

            return model;
        }

        /// <summary>
        /// Builds the values the mail and notification templates bind to. Receiver names depend on
        /// the recipient count: more than one gives a fixed collective word in each language,
        /// exactly one gives that recipient's names, none gives empty strings. RequestDate is
        /// written as yyyy-MM-dd and RequestDateEn as dd-MM-yyyy; the signatory is the linked
        /// employee when present, otherwise the security user itself.
        /// </summary>
        private static LoanRequestFields GetTemplateFields(string signatureLink, LoanRequestDto loanRequest, List<EmployeeDto> lstMailAddresses, EmployeeInfo employee, SecurityUser securityUser, Employee currentEmployee)
        {
            string receiverNameAr;
            string receiverNameEn;
            if (lstMailAddresses.Count > 1)
            {
                receiverNameAr = "جميعاً";
                receiverNameEn = "All";
            }
            else if (lstMailAddresses.Count == 1)
            {
                receiverNameAr = lstMailAddresses[0].Arabic_Name;
                receiverNameEn = lstMailAddresses[0].English_Name;
            }
            else
            {
                receiverNameAr = string.Empty;
                receiverNameEn = string.Empty;
            }
            var fields = new LoanRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                RequestDate = loanRequest.RequestDate.ToString("yyyy-MM-dd"),
                RequestDateEn = loanRequest.RequestDate.ToString("dd-MM-yyyy"),
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                SignatoryName = currentEmployee != null ? currentEmployee.Name : securityUser.Name,
                SignatoryNameAr = currentEmployee != null ? currentEmployee.ArabicName : securityUser.Arabic_Name,
                ReceiverUserNameAr = receiverNameAr,
                ReceiverUserNameEn = receiverNameEn,
                Amount = loanRequest.LoanAmount.ToString(),
                NumberOfInstallment = loanRequest.NumberOfInstallments.ToString(),
                Notes = loanRequest.RequestReason,
                SignatureLink = signatureLink
            };
            return fields;
        }
        /// <summary>
        /// Wraps the rendered template with the acting user, recipients, request id, track code and
        /// request type, and hands the package to the inherited SendRequestMail. actionBy also
        /// serves as the signatory used in rendering.
        /// </summary>
        private void SendMail(LoanRequestDto loanRequest, int actionBy, List<EmployeeDto> lstMailAddresses, EmailTemplateCodes emailTemplateCodes)
        {
            var sendMailModel = new SendCommonMailDto
            {
                EmailTemplateDto = GetEmailTemplateForRequest(loanRequest, emailTemplateCodes, lstMailAddresses, actionBy),
                ActionBy = actionBy,
                lstMailAddresses = lstMailAddresses,
                RequestId = loanRequest.LoanRequestId.GetValueOrDefault(),
                TrackCode = loanRequest.TrackCode,
                RequestTypeId = (int)DAL.Workflow.RequestType.LoanRequest
            };
            SendRequestMail(sendMailModel);
        }

        /// <summary>
        /// Checks the business rules for a save and throws at the first failure; otherwise returns
        /// true. It also mutates the DTO: DisplayFromSig is kept only for creators with
        /// CanAddRequestAsPowerOfAttorney, and PYear is cleared for loan types not in the ByYears
        /// category. The order decides which message the user sees: closing period, edit
        /// permission, track, month-to-start, request day, duplicates, hiring length, category
        /// limits, contract end, then split details.
        /// </summary>
        public bool ValidateLoanRequest(LoanRequestDto loanRequest)
        {
            // Runs first, so a request dated in a closed period fails before any other lookup.
            ValidateClosingRequest((int)DAL.Workflow.RequestType.LoanRequest, loanRequest.RequestDate, loanRequest.RecordAddBy, true);
            var canAddLoanRequest = _unitOfWork.WfCommenRepo.CheckAuthorization(loanRequest.RecordAddBy, (int)Authorization.CanAddRequestAsPowerOfAttorney);
            // A request marked DisplayFromSig by an authorized creator skips the edit-permission
            // and track checks below, and SaveLoanRequest sends no mail for it.
            loanRequest.DisplayFromSig = loanRequest.DisplayFromSig && canAddLoanRequest;
            // Editing a stored request, unless DisplayFromSig, is allowed only when
            // CheckCantEditRequestHaveAction returns false.
            if (loanRequest.LoanRequestId.HasValue && !loanRequest.DisplayFromSig)
            {
                var dbRequest = _unitOfWork.LoanRequestRepo.GetDetails(Convert.ToInt64(loanRequest.LoanRequestId));

                var haveAnyApproval = dbRequest.LoanRequestSignatures.Any(s => s.Approved == (byte)RequestStatus.Approved || s.Approved == (byte)RequestStatus.Rejected);

                if (CheckCantEditRequestHaveAction(loanRequest, dbRequest, haveAnyApproval))
                {
                    throw new CustomException(WorkflowCommonRes.MsgCantEditRequestHaveAction);
                }
            }

            if (!_unitOfWork.WfEmployeeTrackRepo.CheckIsValidTrack(loanRequest.EmployeeId, (int)DAL.Workflow.RequestType.LoanRequest, loanRequest.TrackCode) && !loanRequest.DisplayFromSig)
            {
                throw new CustomException(WorkflowCommonRes.MsgTrackNotValidWithRequestType);
            }

            LoanType loanType = _unitOfWork.LoanTypeRepo.GetById(loanRequest.LoanTypeCode);
            LoanTypeDetials loanTypeDetail = _unitOfWork.LoanTypeRepo.GetLoanTypeDetails(loanRequest.LoanTypeCode);

            // The employee's stored requests feed the duplicate-date check; they are mapped to
            // DTOs so both sides compare the same fields.
            List<LoanRequest> employeeRequests = _unitOfWork.LoanRequestRepo.GetEmployeeLoanRequests(loanRequest.EmployeeId);
            List<LoanRequestDto> loanRequests = _mapper.Map<List<LoanRequestDto>>(employeeRequests);
            var employee = _unitOfWork.EmployeeRepo.GetById(loanRequest.EmployeeId);

            if (CheckIsMonthToStartLoanDeductRequired(loanRequest, loanType, loanTypeDetail))
            {
                throw new CustomException(LoanRequestRes.MonthToStartLoanDeductRequired);
            }

            // PYear is cleared for every category other than ByYears so it is not saved with them.
            if (loanType.LoanCategoryCode != (int)LoanCategory.ByYears)
            {
                loanRequest.PYear = null;
            }


            // The request-day rule is skipped for category 2, which CheckMonthlyLoanRequest covers
            // with its own day window.
            if (loanType.LoanCategoryCode != 2)
            {
                CheckLoanRequestDay(loanRequest);
            }

            if (CheckDuplicateLoanRequest(loanRequest, loanRequests))
            {
                throw new CustomException(ValidationMessageRes.MsgEmployeeHaveOverlappedRequests);
            }

            // HiringFromMonthCount sets a minimum service length; for example a value of 6 with 4
            // months since hiring rejects the request. A missing hiring date is passed as
            // DateTime's default value.
            if (loanTypeDetail.HiringFromMonthCount != null)
            {
                int employeeHiringFromMonthCount = _wfCommonAppService.GetMonthsBetween(employee.HiringDate.GetValueOrDefault(), DateTime.Now);
                if (loanTypeDetail.HiringFromMonthCount > employeeHiringFromMonthCount)
                    throw new CustomException(string.Format(LoanRequestRes.MsgEmployeeHiringFromMonthCountNotValid, loanTypeDetail.HiringFromMonthCount));
            }

            CheckLoanRequestByCategoryCode(loanRequest, loanType, loanTypeDetail, employee);

            // Runs for every category; see CheckContractExpireDate.
            CheckContractExpireDate(loanRequest, loanTypeDetail);

            // Split loans outside category 1 need at least one split detail, and no detail may
            // start in a month already past in the current year: in month 5, Period 3 with the
            // current year fails, Period 3 with the next year passes.
            if (loanType.LoanCategoryCode != 1 && loanType.IsSplitLoan)
            {
                if (loanRequest.LoanRequestSplitDetails == null || loanRequest.LoanRequestSplitDetails.Count == 0)
                {
                    throw new CustomException(LoanRequestRes.LoanRequestSplitDetailsRequired);
                }

                foreach (var detail in loanRequest.LoanRequestSplitDetails)
                {
                    if (detail.Period < DateTime.Now.Month)
                    {
                        if (detail.PYear == DateTime.Now.Year)
                        {
                            throw new CustomException(LoanRequestRes.MonthStartLoanShoudBeEqualOrMoreThanCurrentMonth);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false, allowing the edit, only when no signature was approved or rejected, the
        /// stored request's MainType is 0, and the editor (RecordLastChangeBy) is the user who
        /// created it; any other combination blocks it.
        /// </summary>
        private static bool CheckCantEditRequestHaveAction(LoanRequestDto loanRequest, LoanRequest request, bool haveAnyApproval)
        {
            if (!haveAnyApproval && request.MainType == 0 && request.RecordAddBy == loanRequest.RecordLastChangeBy)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True when a ByYears loan type whose details show the month-to-start field receives no
        /// Period; the caller turns that into MonthToStartLoanDeductRequired.
        /// </summary>
        private static bool CheckIsMonthToStartLoanDeductRequired(LoanRequestDto loanRequest, LoanType loanType, LoanTypeDetials loanTypeDetail)
        {
            return loanRequest.Period == null && loanType.LoanCategoryCode == (int)LoanCategory.ByYears && loanTypeDetail.DisplayMonthToStartLoanDeduct;
        }

        /// <summary>
        /// Applies one of two date rules. When the WFSelectLoanRequestDay setting is true, the
        /// request's day of month must be at least WFLoanRequestDay: with 10 configured, a request
        /// on the 7th fails and one on the 10th passes. Otherwise creators without
        /// CanEditEarlierRequestDate are held to RequestDateIsValid between the request date and
        /// today, and the message names DateRestricted when that is set, else BeforeDate.
        /// </summary>
        private void CheckLoanRequestDay(LoanRequestDto loanRequest)
        {
            if (Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKeys.WFSelectLoanRequestDay))))
            {
                var requestDate = loanRequest.RequestDate.Date;
                var loanRequestDay = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKeys.WFLoanRequestDay)));
                var day = requestDate.Day;

                var msgErr = string.Format(LoanRequestRes.MsgLoanRequestDayNotValid, loanRequestDay);
                if (day < loanRequestDay)
                {
                    throw new CustomException(msgErr);
                }
            }
            else
            {
                if (!_unitOfWork.WfCommenRepo.CheckAuthorization(loanRequest.RecordAddBy, (int)Authorization.CanEditEarlierRequestDate))
                {
                    var fDate = loanRequest.RequestDate.Date;
                    var tDate = DateTime.Now.Date;
                    var rType = (int)RequestType.LoanRequest;
                    if (!_unitOfWork.WfCommenRepo.RequestDateIsValid(fDate, tDate, rType, out DateTime? DateRestricted, out DateTime? BeforeDate))
                    {
                        if (DateRestricted != null)
                        {
                            throw new CustomException(string.Format(WorkflowCommonRes.MsgRequestMustBeSubmittedBeforeDate, DateRestricted.GetValueOrDefault().ToString("dd/MM/yyyy")));
                        }
                        else
                        {
                            throw new CustomException(string.Format(WorkflowCommonRes.MsgRequestMustBeSubmittedAfterDate, BeforeDate.GetValueOrDefault().ToString("dd/MM/yyyy")));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A request counts as duplicate when another stored request of the same employee has a
        /// different id (a new request has none, so every stored one qualifies), the same calendar
        /// date, no department rejection, is not closed, and has MainType 0.
        /// </summary>
        private bool CheckDuplicateLoanRequest(LoanRequestDto model, List<LoanRequestDto> employeeRequests)
        {
            return employeeRequests.Count(p => p.EmployeeId == model.EmployeeId && (p.LoanRequestId != model.LoanRequestId)
                                            && (p.RequestDate.Date == model.RequestDate.Date && p.DepartmentApproval != (byte)RequestStatus.Rejected) && !p.Closed.GetValueOrDefault() && p.MainType == 0) > 0;
        }

        /// <summary>
        /// Dispatches to the monthly check for category 2 and the annual check for ByYears; other
        /// categories get no amount checks here. The returned true carries no information and the
        /// caller ignores it.
        /// </summary>
        private bool CheckLoanRequestByCategoryCode(LoanRequestDto model, LoanType loanType, LoanTypeDetials loanTypeDetail, Employee emp)
        {
            if (loanType.LoanCategoryCode == 2) // LoanCategoryCode = 2 (قروض شهرية (من راتب الموظف 
            {
                CheckMonthlyLoanRequest(model, loanTypeDetail, emp, loanType);
            }
            else if (loanType.LoanCategoryCode == (int)LoanCategory.ByYears) // LoanCategoryCode = 3 (قروض السنوية)
            {
                CheckAnnualLoanRequest(model, loanTypeDetail, emp, loanType);
            }
            return true;
        }

        /// <summary>
        /// Enforces the category-2 limits: day-of-month window, counts per month and per year,
        /// installment range and the amount ceiling. The ceiling is the salary base times
        /// LoanMonthlyPercentageFromSalary / 100, optionally prorated by attendance and reduced by
        /// the period's other loans; a track with IsOverloadBudget lifts only the amount check. The
        /// rejection shows the computed ceiling only when the creator holds a full option over the
        /// employee.
        /// </summary>
        private void CheckMonthlyLoanRequest(LoanRequestDto loanRequest, LoanTypeDetials loanTypeDetail, Employee emp, LoanType loanType)
        {
            double? employeeSalary = 0;
            double? employeeStandardNet = _unitOfWork.EmployeeRepo.GetEmployeeStandardNet(loanRequest.EmployeeId);

            var isOverloadBudget = _unitOfWork.TrackRepo.GetById(loanRequest.TrackCode).IsOverloadBudget; //صرف ميزانية إضافية
            // True when the employee is among those the creator holds with full option; it chooses
            // between the detailed and the generic over-limit message.
            bool anyEmpHasPOA = _unitOfWork.WfCommenRepo.GetEmployeesFullOptionByUserCode(loanRequest.RecordAddBy).Select(x => x.EmployeeCode).ToList().Contains(loanRequest.EmployeeId); //موظف عليه توكيل
            // The salary base is TotalSalary, the standard net, or otherwise the sum of salary
            // items whose BandCode appears in the comma-separated SalaryItems (all items when it
            // is empty). For example SalaryItems "1,4" over items 1=3000, 2=500, 4=1000 gives
            // 4000. Codes are compared as exact strings, so the list must not contain spaces.
            if (loanTypeDetail.LoanDependOnCode == (byte)LoanDependOn.FromEmployeeSalary)
            {
                employeeSalary = emp.TotalSalary;
            }
            else if (loanTypeDetail.LoanDependOnCode == (byte)LoanDependOn.FromEmployeeStandardNet)
            {
                employeeSalary = employeeStandardNet;
            }
            else
            {
                var bandCodes = loanTypeDetail.SalaryItems;
                var salaryInfo = _unitOfWork.EmployeeRepo.GetEmployeeSalaryDetails(loanRequest.EmployeeId,
                                                                                   ApplicationContext.AppConfiguration.CurrentLanguage);
                if (!string.IsNullOrEmpty(bandCodes))
                {

                    string[] bands = bandCodes.Split(',');
                    employeeSalary = salaryInfo.Where(s => bands.Contains(s.BandCode.ToString()))
                                               .Sum(s => s.ItemValue);
                }
                else
                {
                    employeeSalary = salaryInfo.Sum(s => s.ItemValue);
                }
            }
            var startPeriodTransaction = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKeys.WFStartPeriodTransaction)));
            // With DependActualWorkingDays the base is prorated by attendance: 6000 / 30
            // configured working days * 15 attended days = 3000. Zero attendance is rejected
            // outright.
            if (loanTypeDetail.DependActualWorkingDays)
            {
                var attendanceDaysCount = _unitOfWork.EmployeeRepo.GetEmployeeAttendanceDaysCount(loanRequest.EmployeeId, loanRequest.RequestDate, startPeriodTransaction);
                if (attendanceDaysCount == 0)
                    throw new CustomException(LoanRequestRes.MsgEmployeeHaveNoAttendance);
                var monthelyWorkingDays = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKeys.WFMonthelyWorkingDays)));

                employeeSalary = employeeSalary / monthelyWorkingDays * attendanceDaysCount;
            }

            int loanStart = loanTypeDetail.LoanMonthlyStartingFrom.GetValueOrDefault();
            int loanEnd = loanTypeDetail.LoanMonthlyEndingAt.GetValueOrDefault();
            int requestPerMonth = loanTypeDetail.LoanMonthlyNumberPerMonth.GetValueOrDefault();
            int requestPerYear = loanTypeDetail.MaxLoanMonthlyNumberPerYear.GetValueOrDefault();

            int installmentsCount = loanTypeDetail.MaxNumberForInstallmentsCount.GetValueOrDefault();
            int minumInstallmentsCount = loanTypeDetail.MinumNumberForInstallmentsCount.GetValueOrDefault();

            double maxMonthlyPercentageFromSalary = loanTypeDetail.LoanMonthlyPercentageFromSalary.GetValueOrDefault();

            // Continuing the example, 3000 * 50 / 100 = 1500. A null salary base makes this null,
            // and a null ceiling makes the amount comparison below false.
            double? maxSalaryForLoan = ((employeeSalary * maxMonthlyPercentageFromSalary) / 100);

            // Loan amounts already counted for the same period are subtracted, with the request's
            // own id passed along; with 500 already taken, 1500 becomes 1000.
            if (loanTypeDetail.DependActualWorkingDays)//حساب قرض أو سلفة على أساس أيام الدوام الفعلي
            {
                var empTotalLoanAmountMonthly = _unitOfWork.LoanRequestRepo.GetEmployeeLoanAmountMonthlyRequestPerMonth(loanRequest.EmployeeId, loanRequest.RequestDate, startPeriodTransaction, loanRequest.LoanRequestId);//(مجموع قيمة قروض ضمن قروض هذا الشهر (معتمدة، جارية
                maxSalaryForLoan = maxSalaryForLoan - empTotalLoanAmountMonthly;
            }
            // A missing starting day becomes 0, which no day of month is below, so the lower bound
            // then never rejects; the upper bound applies only when greater than 0.
            if (loanRequest.RequestDate.Day < loanStart)
            {
                throw new CustomException(string.Format(LoanRequestRes.MsgLoansMonthlyStartingFrom, loanStart));
            }

            if (loanEnd > 0)
            {
                if (loanRequest.RequestDate.Day > loanEnd)
                {
                    throw new CustomException(string.Format(LoanRequestRes.MsgloanMonthlyEndingAt, loanEnd));
                }
            }

            // Reaching the per-month count rejects: with a limit of 1 and one existing request in
            // the month, a second fails. The request's own id is passed so the repository can tell
            // it apart.
            if (_unitOfWork.LoanRequestRepo.GetEmployeeLoanMonthlyRequestPerMonth(loanRequest.EmployeeId, loanRequest.RequestDate, loanRequest.LoanRequestId) >= requestPerMonth)
            {
                throw new CustomException(string.Format(LoanRequestRes.MsgLoansMonthlyNumberPerMonth, requestPerMonth));
            }

            int employeeLoanRequestPerYear = _unitOfWork.LoanRequestRepo.GetEmployeeLoanMonthlyRequestPerYear(loanRequest.EmployeeId, loanRequest.RequestDate, loanRequest.LoanRequestId);

            // The per-year limit is enforced only when it is set above 0.
            if (requestPerYear > 0 && employeeLoanRequestPerYear >= requestPerYear)
            {
                throw new CustomException(string.Format(LoanRequestRes.MsgLoansMonthlyNumberPerYear, requestPerYear));
            }

            // Installment bounds apply only to loans that are not split; the maximum only when
            // above 0, the minimum always, with a missing minimum becoming 0.
            if (!loanType.IsSplitLoan && loanRequest.NumberOfInstallments > installmentsCount && installmentsCount > 0)
            {
                throw new CustomException(string.Format(LoanRequestRes.MsgNumberForInstallmentsCount, installmentsCount));
            }

            if (!loanType.IsSplitLoan && loanRequest.NumberOfInstallments < minumInstallmentsCount)
            {
                throw new CustomException(string.Format(LoanRequestRes.MsgMinumNumberForInstallmentsCount, minumInstallmentsCount));
            }

            // Over the ceiling and not on an overload-budget track: a creator holding a full
            // option over the employee sees the ceiling amount in the message, anyone else a
            // generic message.
            if (loanRequest.LoanAmount > maxSalaryForLoan && !isOverloadBudget)
            {
                if (anyEmpHasPOA)
                {
                    throw new CustomException(string.Format(LoanRequestRes.MsgLoansMonthlyPercentageFromSalary, maxSalaryForLoan));
                }
                else
                {
                    throw new CustomException(LoanRequestRes.MsgOvertakeLoansMonthlyPercentageFromSalary);
                }
            }
        }

        /// <summary>
        /// Enforces the ByYears limits in order: number per year, installment count, three amount
        /// ceilings, guarantor rules and repeat rules. The salary base follows
        /// CheckMonthlyLoanRequest without attendance proration, except that when SalaryItems is
        /// null and the depend-on code is neither salary nor standard net the base stays 0.
        /// IsOverloadBudget on the track lifts only the amount ceilings.
        /// </summary>
        private void CheckAnnualLoanRequest(LoanRequestDto loanRequest, LoanTypeDetials loanTypeDetail, Employee emp, LoanType loanType)
        {
            double? employeeSalary = 0;
            double? employeeStandardNet = _unitOfWork.EmployeeRepo.GetEmployeeStandardNet(loanRequest.EmployeeId);

            var isOverloadBudget = _unitOfWork.TrackRepo.GetById(loanRequest.TrackCode).IsOverloadBudget; //صرف ميزانية إضافية
            bool anyEmpHasPOA = _unitOfWork.WfCommenRepo.GetEmployeesFullOptionByUserCode(loanRequest.RecordAddBy).Select(x => x.EmployeeCode).ToList().Contains(loanRequest.EmployeeId); //موظف عليه توكيل
            if (loanTypeDetail.LoanDependOnCode == (byte)LoanDependOn.FromEmployeeSalary)
            {
                employeeSalary = emp.TotalSalary;
            }
            else if (loanTypeDetail.LoanDependOnCode == (byte)LoanDependOn.FromEmployeeStandardNet)
            {
                employeeSalary = employeeStandardNet;
            }
            else if (loanTypeDetail.SalaryItems != null)
            {
                var bandCodes = loanTypeDetail.SalaryItems;
                string[] bands = bandCodes.Split(',');

                var salaryInfo = _unitOfWork.EmployeeRepo.GetEmployeeSalaryDetails(loanRequest.EmployeeId,
                                                                                   ApplicationContext.AppConfiguration.CurrentLanguage);
                employeeSalary = salaryInfo.Where(s => bands.Contains(s.BandCode.ToString()))
                                           .Sum(s => s.ItemValue);
            }

            int loanPerYear = loanTypeDetail.LoanAnnualNumberPerYear.GetValueOrDefault();
            int installmentsCount = loanTypeDetail.LoanAnnuaNumberInstallments.GetValueOrDefault();
            int maxSalary = loanTypeDetail.LoansAnnuaMaximumExceedSalary.GetValueOrDefault();
            double maxAmount = Convert.ToDouble(loanTypeDetail.LoansAnnuaMaximumExceedAmount);
            bool hasGuarante = loanTypeDetail.HasGuarantor;
            int? maxLoanPercentFromSalary = loanTypeDetail.MaximumLoanpercent;

            // Reaching LoanAnnualNumberPerYear requests in the year rejects; the request's own id
            // is passed along.
            if (_unitOfWork.LoanRequestRepo.GetEmployeeLoanAnnualRequestPerYear(loanRequest.EmployeeId, loanRequest.RequestDate, loanRequest.LoanRequestId) >= loanPerYear)
            {
                throw new CustomException(string.Format(LoanRequestRes.MsgLoansAnnualNumberPerYear, loanPerYear));
            }

            if (!loanType.IsSplitLoan && loanRequest.NumberOfInstallments > installmentsCount)
            {
                throw new CustomException(string.Format(LoanRequestRes.MsgloansAnnuaNumberOfInstallments, installmentsCount));
            }

            // First ceiling: salary base times LoansAnnuaMaximumExceedSalary, for example 5000 * 3
            // = 15000. The second ceiling below is the fixed LoansAnnuaMaximumExceedAmount.
            var checkMaxSalary = employeeSalary * maxSalary;
            if (loanRequest.LoanAmount > checkMaxSalary && !isOverloadBudget)
            {
                if (anyEmpHasPOA)
                {
                    throw new CustomException(string.Format(LoanRequestRes.MsgLoansAnnuaMaximumExceedSalary, checkMaxSalary));
                }
                else
                {
                    throw new CustomException(LoanRequestRes.MsgOvertakeLoansMonthlyPercentageFromSalary);
                }
            }

            if (loanRequest.LoanAmount > maxAmount && !isOverloadBudget)
            {
                if (anyEmpHasPOA)
                {
                    throw new CustomException(string.Format(LoanRequestRes.MsgLoansAnnuaMaximumExceedSalary, maxAmount));
                }
                else
                {
                    throw new CustomException(LoanRequestRes.MsgOvertakeLoansMonthlyPercentageFromSalary);
                }
            }

            // Third ceiling from MaximumLoanpercent: by default a percentage of the monthly base,
            // scaled by 12 for the year-based type and by the months left to contract end for the
            // contract-based type. For example 4000 with 25% year-based gives 4000 * 12 * 25 / 100
            // = 12000. A null percentage makes the ceiling null and the check is skipped, as it is
            // for a ceiling of 0 or less.
            var percentFromSalary = loanTypeDetail.LoanPercentFromSalaryTypeCode;
            var loanAmount = employeeSalary * maxLoanPercentFromSalary / 100;
            if (percentFromSalary == (int)LoanPercentFromSalaryType.BasedOnYearSalary)
            {
                var salaryValue = employeeSalary * 12;
                loanAmount = salaryValue * maxLoanPercentFromSalary / 100;
            }
            else if (percentFromSalary == (int)LoanPercentFromSalaryType.BasedOnContractEndDate)
            {
                int monthsToContractEnd = 0;
                if (emp.ContractExpireDate != null)
                {
                    monthsToContractEnd =
                    DateUtilities.GetMonthsBetween(emp.ContractExpireDate.GetValueOrDefault(), DateTime.Now);
                }
                else
                {
                    // Without a contract end date the month count falls back to
                    // LoansAnnuaMaximumExceedSalary.
                    monthsToContractEnd = maxSalary;
                }

                var salaryValue = employeeSalary * monthsToContractEnd;
                loanAmount = salaryValue * maxLoanPercentFromSalary / 100;
            }
            if (loanRequest.LoanAmount > loanAmount && loanAmount > 0 && !isOverloadBudget)
            {
                if (anyEmpHasPOA)
                {
                    throw new CustomException(string.Format(LoanRequestRes.MsgLoansMonthlyPercentageFromSalary, loanAmount));
                }
                else
                {
                    throw new CustomException(LoanRequestRes.MsgOvertakeLoansMonthlyPercentageFromSalary);
                }
            }

            // A loan type with HasGuarantor demands a guarantor; when one is given, the
            // guarantor's length of service and number of guarantees in the year are each checked
            // against their limits where those are set.
            if (loanRequest.GuarantorCode == null && hasGuarante)
            {
                throw new CustomException(LoanRequestRes.GuarantorRequired);
            }

            if (loanRequest.GuarantorCode != null)
            {
                if (loanTypeDetail.HiringGuarantorFromMonthCount != null)
                {
                    var guarantorEmployee = _unitOfWork.EmployeeRepo.GetById(loanRequest.GuarantorCode.GetValueOrDefault());
                    int guarantEmployeeHiringFromMonthCount = _wfCommonAppService.GetMonthsBetween(guarantorEmployee.HiringDate.GetValueOrDefault(), DateTime.Now);
                    if (loanTypeDetail.HiringGuarantorFromMonthCount > guarantEmployeeHiringFromMonthCount)
                        throw new CustomException(string.Format(LoanRequestRes.MsgGuarantorHiringFromMonthCountNotValid, loanTypeDetail.HiringGuarantorFromMonthCount));
                }
            }

            if (loanRequest.GuarantorCode != null)
            {
                if (loanTypeDetail.GuaranteeEmployeeCountYear != null)
                {
                    var guarantEmployeeCountInYear = _unitOfWork.LoanRequestRepo.GetGuaranteeLoanAnnualCountPerYear(loanRequest.GuarantorCode.GetValueOrDefault()); //كم عدد المرات التي يكون فيها الموظف ضامن في السنة

                    if (guarantEmployeeCountInYear >= loanTypeDetail.GuaranteeEmployeeCountYear)
                        throw new CustomException(string.Format(LoanRequestRes.MsgGuaranteeEmployeeCountYear, loanTypeDetail.GuaranteeEmployeeCountYear));
                }
            }

            // With NoLoanDuringGuaranteeEmployee, the request is refused when the repository's
            // EmployeeIsGuarantee reports true for this employee and request date.
            if (loanTypeDetail.NoLoanDuringGuaranteeEmployee)
            {
                var employeeIsGuarantee = _unitOfWork.LoanRequestRepo.EmployeeIsGuarantee(loanRequest.LoanRequestId, loanRequest.EmployeeId, loanRequest.RequestDate);//هل الموظف عليه كفالة اثناء المدة

                if (employeeIsGuarantee)
                {
                    throw new CustomException(LoanRequestRes.MsgEmployeeCantLoanInPeriodGuarantee);
                }
            }

            // The repository decides from RepeatLoan and RepeatNumber whether the employee is
            // blocked and returns the last relevant date. A RepeatLoan value of 3 gets a message
            // without a date; every other value shows lastDate as dd-MM-yyyy.
            if (loanTypeDetail.RepeatLoan != null)
            {
                var empCantHaveRepeatLoan = _unitOfWork.LoanRequestRepo.CheckEmployeeHaveRepeatLoan((int)loanTypeDetail.RepeatLoan, loanTypeDetail.RepeatNumber, loanRequest.LoanRequestId, loanRequest.EmployeeId, loanRequest.RequestDate, out var lastDate);
                if (empCantHaveRepeatLoan)
                {
                    if ((int?)loanTypeDetail.RepeatLoan == 3)
                    {
                        throw new CustomException(LoanRequestRes.MsgCantRepeatThisLoan);
                    }
                    else
                    {
                        throw new CustomException(string.Format(LoanRequestRes.MsgCantRepeatThisLoanBeforDate, lastDate.GetValueOrDefault().ToString("dd-MM-yyyy")));
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the last installment within the contract, only for more than one installment and
        /// only when the loan type forbids exceeding contract end. Both sides are reduced to the
        /// first day of their month: a request in month M with 6 installments ends in M+5, so a
        /// contract ending in M+4 fails while one ending any day of M+5 passes. No contract end
        /// date means DateTime.MaxValue, which never fails.
        /// </summary>
        private void CheckContractExpireDate(LoanRequestDto loanRequest, LoanTypeDetials loanTypeDetail)
        {
            if (loanRequest.NumberOfInstallments > 1 && !loanTypeDetail.LoanInstallmentsExceedEmployeeContractEnd)
            {
                var emp = _unitOfWork.EmployeeRepo.GetById(loanRequest.EmployeeId);
                var endContractDate = emp.ContractExpireDate == null ? DateTime.MaxValue : new DateTime(emp.ContractExpireDate.Value.Year, emp.ContractExpireDate.Value.Month, 1);
                var empEndRequestDate = loanRequest.RequestDate.AddMonths((int)loanRequest.NumberOfInstallments - 1);
                if (endContractDate < new DateTime(empEndRequestDate.Year, empEndRequestDate.Month, 1))
                    throw new CustomException(LoanRequestRes.MsgLoanInstallmentsExceedContractEndDate);
            }
        }

        /// <summary>
        /// Returns the largest amount the employee may borrow for a loan type, rounded to two
        /// decimals, for category 2 and ByYears; any other category returns 0. It mirrors the
        /// validation ceilings but throws nothing for an over-limit case.
        /// </summary>
        public double GetMaxAllowLoanAmount(int employeeId, DateTime requestDate, int loanTypeCode, long? loanRequestId, int actionBy)
        {
            LoanType loanType = _unitOfWork.LoanTypeRepo.GetById(loanTypeCode);
            Employee emp = _unitOfWork.EmployeeRepo.GetById(employeeId);
            double maxAmount = 0d;
            if (loanType.LoanCategoryCode == 2)
            {
                maxAmount = CheckLoanMonthlyAllowAmount(emp, requestDate, loanType, loanRequestId);
            }
            else if (loanType.LoanCategoryCode == (int)LoanCategory.ByYears)
            {
                maxAmount = CheckLoanAnnualAllowAmount(emp, requestDate, loanType);
            }

            return Math.Round(maxAmount, 2);
        }

        /// <summary>
        /// Mirrors the category-2 ceiling of CheckMonthlyLoanRequest: same salary base, attendance
        /// proration and deduction of the period's other loans. Zero attendance returns 0 instead
        /// of throwing, and a null result becomes 0. The result is negative when earlier loans
        /// exceed the ceiling.
        /// </summary>
        private double CheckLoanMonthlyAllowAmount(Employee employee, DateTime requestDate, LoanType loanType, long? loanRequestId)
        {

            var employeeStandardNet = _unitOfWork.EmployeeRepo.GetEmployeeStandardNet(employee.EmployeeCode);
            double? employeeSalary = 0;
            var loanTypeDetails = loanType.LoanTypeDetialsNavigation.FirstOrDefault();

            if (loanTypeDetails.LoanDependOnCode == (byte)LoanDependOn.FromEmployeeSalary)
            {
                employeeSalary = employee.TotalSalary;
            }
            else if (loanTypeDetails.LoanDependOnCode == (byte)LoanDependOn.FromEmployeeStandardNet)
            {
                employeeSalary = employeeStandardNet;
            }
            else
            {
                var bandCodes = loanTypeDetails.SalaryItems;
                var salaryInfo = _unitOfWork.EmployeeRepo.GetEmployeeSalaryDetails(employee.EmployeeCode,
                                                                                    ApplicationContext.AppConfiguration.CurrentLanguage);

                if (!string.IsNullOrEmpty(bandCodes))
                {
                    string[] bands = bandCodes.Split(',');
                    employeeSalary = salaryInfo.Where(s => bands.Contains(s.BandCode.ToString()))
                                                .Sum(s => s.ItemValue);
                }
                else
                {
                    employeeSalary = salaryInfo.Sum(s => s.ItemValue);
                }
            }

            var startPeriodTransaction = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKeys.WFStartPeriodTransaction)));
            if (loanTypeDetails.DependActualWorkingDays)
            {
                var attendanceDaysCount = _unitOfWork.EmployeeRepo.GetEmployeeAttendanceDaysCount(employee.EmployeeCode, requestDate, startPeriodTransaction);
                if (attendanceDaysCount == 0)
                    return 0;

                var monthelyWorkingDays = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKeys.WFMonthelyWorkingDays)));

                employeeSalary = employeeSalary / monthelyWorkingDays * attendanceDaysCount;
            }

            double maxMonthlyPercentageFromSalary = loanTypeDetails.LoanMonthlyPercentageFromSalary.GetValueOrDefault();

            var maxSalaryForLoan = ((employeeSalary * maxMonthlyPercentageFromSalary) / 100);

            if (loanTypeDetails.DependActualWorkingDays)//حساب قرض أو سلفة على أساس أيام الدوام الفعلي
            {
                var empTotalLoanAmountMonthly = _unitOfWork.LoanRequestRepo.GetEmployeeLoanAmountMonthlyRequestPerMonth(employee.EmployeeCode, requestDate, startPeriodTransaction, loanRequestId);//(مجموع قيمة قروض ضمن قروض هذا الشهر (معتمدة، جارية
                maxSalaryForLoan = maxSalaryForLoan - empTotalLoanAmountMonthly;
            }

            return maxSalaryForLoan.GetValueOrDefault();
        }

        /// <summary>
        /// Mirrors the percentage ceiling of CheckAnnualLoanRequest, except that when neither
        /// percentage type matches the result is salary base times LoansAnnuaMaximumExceedSalary
        /// rather than a plain percentage. A null percentage for the year or contract type yields
        /// null and so 0. The fixed amount ceiling is not considered.
        /// </summary>
        private double CheckLoanAnnualAllowAmount(Employee employee, DateTime requestDate, LoanType loanType)
        {
            double? employeeSalary = 0;
            var employeeStandardNet = _unitOfWork.EmployeeRepo.GetEmployeeStandardNet(employee.EmployeeCode);
            var loanTypeDetails = loanType.LoanTypeDetialsNavigation.FirstOrDefault();

            if (loanTypeDetails.LoanDependOnCode == (byte)LoanDependOn.FromEmployeeSalary)
            {
                employeeSalary = employee.TotalSalary;
            }
            else if (loanTypeDetails.LoanDependOnCode == (byte)LoanDependOn.FromEmployeeStandardNet)
            {
                employeeSalary = employeeStandardNet;
            }
            else if (loanTypeDetails.SalaryItems != null)
            {
                var bandCodes = loanTypeDetails.SalaryItems;
                string[] bands = bandCodes.Split(',');

                var salaryInfo = _unitOfWork.EmployeeRepo.GetEmployeeSalaryDetails(employee.EmployeeCode,
                                                                                   ApplicationContext.AppConfiguration.CurrentLanguage);
                employeeSalary = salaryInfo.Where(s => bands.Contains(s.BandCode.ToString()))
                                           .Sum(s => s.ItemValue);
            }

            int maxSalary = loanTypeDetails.LoansAnnuaMaximumExceedSalary.GetValueOrDefault();
            int? maxLoanPercentFromSalary = loanTypeDetails.MaximumLoanpercent;


            int percentFromSalary = loanTypeDetails.LoanPercentFromSalaryTypeCode.GetValueOrDefault();
            double? loanAmount;
            if (percentFromSalary == (int)LoanPercentFromSalaryType.BasedOnYearSalary)
            {
                var salaryValue = employeeSalary * 12;
                loanAmount = salaryValue * maxLoanPercentFromSalary / 100;
            }
            else if (percentFromSalary == (int)LoanPercentFromSalaryType.BasedOnContractEndDate)
            {
                int monthsToContractEnd = 0;
                if (employee.ContractExpireDate != null)
                {
                    monthsToContractEnd =
                    DateUtilities.GetMonthsBetween(employee.ContractExpireDate.GetValueOrDefault(), DateTime.Now);
                }
                else
                {
                    monthsToContractEnd = maxSalary;
                }

                var salaryValue = employeeSalary * monthsToContractEnd;
                loanAmount = salaryValue * maxLoanPercentFromSalary / 100;
            }
            else
            {
                loanAmount = employeeSalary * maxSalary;
            }

            return loanAmount.GetValueOrDefault();
        }

        /// <summary>
        /// Builds the approval signature chain from the request's track and stores it on the
        /// entity. The first non-Management step gives the first approver, who may be replaced by a
        /// delegate as of the request's add date; later non-Management steps follow in StepNumber
        /// order. The mail list holds only that first approver. Signatures are created only for a
        /// new request or when WFDeleteSignatureAndAddInRequestModified is on; otherwise the method
        /// only validates the first approver and returns recipients, the same list object as
        /// lstMailAddresses.
        /// </summary>
        public List<EmployeeDto> SaveLoanRequestSignatures(LoanRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, out List<int> userIdz)
        {
            bool addSignaturesAndAllowModifications = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKeys.WFDeleteSignatureAndAddInRequestModified)));

            lstMailAddresses = new List<EmployeeDto>();
            userIdz = new List<int>();
            var reqEmployee = (int?)entity.EmployeeId;
            var track = _unitOfWork.TrackRepo.GetById(entity.TrackCode);
            var signatures = new List<LoanRequestSignature>();
            int num = 0;
            // First throws when the track has no step outside the Management user type.
            var trackDetail = track.WfTrackDetails.Where(p => p.UserTypeId != (int)UserType.Management).OrderBy(p => p.StepNumber).First();

            var generalTypeCode = new int?(0);
            // The employee's general type for this step is resolved first and passed on to pick
            // the user who signs for the step's user type.
            generalTypeCode = _unitOfWork.EmployeeRepo.GetEmployeeType(entity.EmployeeId, trackDetail.UserTypeId, trackDetail.UserId, "", "");
            var hrEmployee = GetEmployeeByUserType(generalTypeCode, trackDetail.UserTypeId, trackDetail.UserId);
            if (hrEmployee == null || hrEmployee.UserId == 0)
            {
                throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackDetail.UserTypeId)));
            }

            // Delegation is looked up by the first approver's employee code, the request's add
            // date and the requesting employee; a delegate without a user or not active aborts the
            // save.
            var hrEmployeeDelegation = MapFromEmpDelegation(_unitOfWork.EmployeeDelegationRepo.GetDelegatorUserId(entity.RecordAddDate, hrEmployee.EmployeeCode, DAL.Workflow.RequestType.LoanRequest, reqEmployee));

            if (hrEmployeeDelegation != null)
            {
                if (hrEmployeeDelegation.UserId == 0)
                {
                    throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackDetail.UserTypeId)));
                }
                if (hrEmployeeDelegation.Active == (byte)GeneralStatus.NotActive)
                {
                    throw new CustomException(string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(hrEmployeeDelegation.UserId), GetUserTypeName(trackDetail.UserTypeId)));
                }
            }

            // The first approver must be active even when a delegate exists.
            if (hrEmployee.Active == (byte)GeneralStatus.NotActive)
            {
                throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(hrEmployee.UserId), GetUserTypeName(trackDetail.UserTypeId)));
            }

            // The mail goes to the delegate when there is one, else to the approver.
            lstMailAddresses.Add(hrEmployeeDelegation ?? hrEmployee);

            if (isAdd || addSignaturesAndAllowModifications)
            {
                var userId = hrEmployeeDelegation != null ? hrEmployeeDelegation.UserId : hrEmployee.UserId;

                // The first signature keeps the step's own number, Turn Before and NotPending,
                // under the delegate's user id when delegated.
                signatures.Add(new LoanRequestSignature
                {
                    UserId = userId,
                    StepNumber = trackDetail.StepNumber,
                    Turn = (int)TurnType.Before,
                    Approved = (byte)RequestStatus.NotPending,
                    LoanRequestId = entity.LoanRequestId,
                    UserTypeCode = trackDetail.UserTypeId
                });

                // Later steps are resolved without delegation. A step with no user or an inactive
                // user aborts unless Skippable; a skippable one is dropped. With
                // IgnoreDuplicateUser a user already in the chain is dropped as well.
                foreach (var item in track.WfTrackDetails.Where(p => p.StepNumber > trackDetail.StepNumber && p.UserTypeId != (int)UserType.Management).OrderBy(x => x.StepNumber).ToList())
                {
                    var itemgeneralTypeCode = new int?(0);
                    itemgeneralTypeCode = _unitOfWork.EmployeeRepo.GetEmployeeType(entity.EmployeeId, item.UserTypeId, item.UserId, "", "");

                    var otherUser = GetEmployeeByUserType(itemgeneralTypeCode, item.UserTypeId, item.UserId);
                    if (otherUser == null || otherUser.UserId == 0)
                    {
                        if (!item.Skippable)
                        {
                            throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(item.UserTypeId)));
                        }
                    }
                    if (otherUser != null)
                    {
                        if (otherUser.Active == (byte)GeneralStatus.NotActive)
                        {
                            if (!item.Skippable)
                            {
                                throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(otherUser.UserId), GetUserTypeName(item.UserTypeId)));
                            }
                            else
                            {
                                otherUser = null;
                            }
                        }
                    }

                    if (otherUser != null)
                    {
                        if (!(track.IgnoreDuplicateUser && signatures.Any(x => x.UserId == otherUser.UserId)))
                        {
                            signatures.Add(new LoanRequestSignature
                            {
                                UserId = otherUser.UserId,
                                StepNumber = item.StepNumber - num,
                                Approved = (byte)RequestStatus.NotPending,
                                Turn = (int)TurnType.After,
                                LoanRequestId = entity.LoanRequestId,
                                UserTypeCode = item.UserTypeId
                            });
                            continue;
                        }
                    }
                    // Reached only for dropped steps. num counts them so later steps close the
                    // gap: with steps 1 to 4 and step 2 dropped, steps 3 and 4 are saved as 2 and
                    // 3.
                    num++;
                }
            }
            if (signatures.Any())
            {
                entity.LoanRequestSignatures = signatures;
                _unitOfWork.LoanRequestRepo.SaveRequestSignatures(entity);
                // For an ordered track only step-1 signers are collected for the first
                // notification; otherwise every signer is, without duplicates.
                userIdz = signatures.WhereIf(track.IsOrdered, p => p.StepNumber == 1).Select(x => x.UserId).Distinct().ToList();
            }

            return lstMailAddresses;
        }

        /// <summary>
        /// Builds the chain for a loan that needs guarantor approval. The guarantor, or the
        /// guarantor's delegate, signs first at step 0 with Turn Before; then every track step,
        /// Management included, follows with the same skip, inactive, duplicate and renumbering
        /// rules as SaveLoanRequestSignatures, but resolved directly from the requesting employee's
        /// id without general type or delegation. Only the guarantor side is mailed. Any exception
        /// inside, including the specific ones thrown here, reaches the caller as MsgGeneralError.
        /// </summary>
        private bool SaveGuarantorEmployee(LoanRequest loanRequest, bool isAdd, out List<EmployeeDto> lstMailAddresses, out List<int> userIdz)
        {
            try
            {
                bool addSignaturesAndAllowModifications = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKeys.WFDeleteSignatureAndAddInRequestModified)));

                lstMailAddresses = new List<EmployeeDto>();
                userIdz = new List<int>();
                // The guarantor is resolved by GuarantorCode with user type and user id 0.
                EmployeeDto guarantorEmployee = GetEmployeeByUserType(loanRequest.GuarantorCode.GetValueOrDefault(), 0, 0);
                if (guarantorEmployee == null || guarantorEmployee.UserId == 0)
                {
                    throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, guarantorEmployee.Name));
                }
                var guarantorDelegation = MapFromEmpDelegation(_unitOfWork.EmployeeDelegationRepo.GetDelegatorUserId(loanRequest.RecordAddDate, guarantorEmployee.EmployeeCode, DAL.Workflow.RequestType.LoanRequest, loanRequest.EmployeeId));

                if (guarantorDelegation != null && guarantorDelegation.UserId == 0)
                {
                    throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, guarantorEmployee.Name));
                }

                lstMailAddresses.Add(guarantorDelegation ?? guarantorEmployee);

                // Same gate as in SaveLoanRequestSignatures: a new request, or the modification
                // setting on.
                if (isAdd || addSignaturesAndAllowModifications)
                {
                    List<LoanRequestSignature> signatures = new List<LoanRequestSignature>();
                    var userId = guarantorDelegation != null ? guarantorDelegation.UserId : guarantorEmployee.UserId;
                    signatures.Add(new LoanRequestSignature
                    {
                        UserId = userId,
                        StepNumber = 0,
                        Turn = (int)TurnType.Before,
                        Approved = (byte)RequestStatus.NotPending,
                        LoanRequestId = loanRequest.LoanRequestId
                    });
                    int num = 0;

                    var track = _unitOfWork.TrackRepo.GetById(loanRequest.TrackCode);

                    foreach (var item in track.WfTrackDetails.OrderBy(x => x.StepNumber).ToList())
                    {
                        var otherUser = GetEmployeeByUserType(loanRequest.EmployeeId, item.UserTypeId, item.UserId);
                        if (otherUser == null || otherUser.UserId == 0)
                        {
                            if (!item.Skippable)
                            {
                                throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(item.UserTypeId)));
                            }
                        }
                        if (otherUser != null)
                        {
                            if (otherUser.Active == (byte)GeneralStatus.NotActive)
                            {
                                if (!item.Skippable)
                                {
                                    throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(otherUser.UserId), GetUserTypeName(item.UserTypeId)));
                                }
                                else
                                {
                                    otherUser = null;
                                }
                            }
                        }

                        if (otherUser != null)
                        {
                            if (!(track.IgnoreDuplicateUser && signatures.Any(x => x.UserId == otherUser.UserId)))
                            {
                                signatures.Add(new LoanRequestSignature
                                {
                                    UserId = otherUser.UserId,
                                    StepNumber = item.StepNumber - num,
                                    Approved = (byte)RequestStatus.NotPending,
                                    Turn = (int)TurnType.After,
                                    LoanRequestId = loanRequest.LoanRequestId,
                                    UserTypeCode = item.UserTypeId
                                });
                                continue;
                            }
                        }
                        num++;
                    }
                    if (signatures.Any())
                    {
                        loanRequest.LoanRequestSignatures = signatures;
                        _unitOfWork.LoanRequestRepo.SaveRequestSignatures(loanRequest);
                        // With an ordered track only step-1 signers are collected, which leaves
                        // out the guarantor's step-0 signature.
                        userIdz = signatures.WhereIf(track.IsOrdered, p => p.StepNumber == 1).Select(x => x.UserId).Distinct().ToList();
                    }
                }

                return true;
            }
            catch (Exception)
            {
                throw new CustomException(ValidationMessageRes.MsgGeneralError);
            }
        }


        /// <summary>
        /// Creates a cancellation request for an approved one. Only the creator may cancel, only
        /// when the department approved it, its main type is Normal and TrackCanceledExist reports
        /// false; every other case is reported as NotExistException. The copy is added, the
        /// original is marked cancelled, a fresh signature chain is built on the copy, and all of
        /// it is committed together before the cancellation mail and, for mobile-origin requests,
        /// the notification.
        /// </summary>
        public void CancelRequest(long id, int actionBy, DateTime actionDate)
        {
            _unitOfWork.LogData = LogData;
            var dbLoanRequest = _unitOfWork.LoanRequestRepo.GetWithOutSigById(id);
            if (dbLoanRequest == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            bool trackCanceledExist = _unitOfWork.LoanRequestRepo.TrackCanceledExist(id);


            if ((dbLoanRequest.DepartmentApproval != (int)RequestStatus.Approved) || (dbLoanRequest.MainType != (int)RequestMainType.Normal)
                || (dbLoanRequest.RecordAddBy != actionBy) || (trackCanceledExist))

            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            var requestDto = _mapper.Map<LoanRequestDto>(dbLoanRequest);
            List<EmployeeDto> lstMailAddresses;
            // ResetCancelRequest turns the mapped DTO of the original into the new cancellation
            // entity.
            var loanRequestCancel = ResetCancelRequest(requestDto, id, actionBy, actionDate);

            _unitOfWork.LoanRequestRepo.Add(loanRequestCancel);
            _unitOfWork.LoanRequestRepo.SetBaseRequestCanceled(id);

            List<int> usrIds;
            // isAdd is true, so the chain is built regardless of the modification setting;
            // recipients and first signers feed the mail and notification below.
            SaveLoanRequestSignatures(loanRequestCancel, true, out lstMailAddresses, out usrIds);

            _unitOfWork.Commit();

            var loanRequest = _mapper.Map<LoanRequestDto>(loanRequestCancel);
            SendMail(loanRequest, actionBy, lstMailAddresses, EmailTemplateCodes.AddingCancellRequest);
            // IsFromMobile is read from the original request's DTO.
            if (requestDto.IsFromMobile)
            {
                SendNotification(loanRequest, lstMailAddresses, usrIds);
            }
        }

        /// <summary>
        /// Turns the original's DTO into a new cancellation request: id cleared so the mapped
        /// entity carries none, MainType Cancelled, CancelRequestNumber pointing at the original,
        /// add date and Hijri add date set to the action date, creator set to the acting user, and
        /// both approvals reset to NotPending. The DTO passed in is modified.
        /// </summary>
        private LoanRequest ResetCancelRequest(LoanRequestDto dto, long id, int actionBy, DateTime actionDate)
        {
            dto.LoanRequestId = null;
            dto.MainType = (byte)RequestMainType.Cancelled;
            dto.Closed = false;
            dto.CancelRequestNumber = id;
            dto.RecordAddDate = actionDate;
            dto.AddDateHijri = DateUtilities.ConvertDateToHijri(actionDate, 0);
            dto.RecordAddBy = actionBy;
            dto.DepartmentApproval = (byte)RequestStatus.NotPending;
            dto.HRApproval = (byte)RequestStatus.NotPending;
            return _mapper.Map<LoanRequest>(dto);
        }

        /// <summary>
        /// Returns the salary figure shown with a request, 0 unless userCode holds a full option
        /// over the employee. It starts from TotalSalary; for category 2 and ByYears types,
        /// depend-on code 1 replaces it with the sum of the listed salary items and
        /// FromEmployeeStandardNet with the standard net, 0 when missing.
        /// </summary>
        public double? GetTotalSalaryForEmployee(int userCode, int loanTypeCode, int employeeId)
        {
            bool anyEmpHasPOA = _unitOfWork.WfCommenRepo.GetEmployeesFullOptionByUserCode(userCode).Select(x => x.EmployeeCode).ToList().Contains(employeeId);
            if (anyEmpHasPOA)
            {
                var employee = _unitOfWork.EmployeeRepo.GetById(employeeId);
                double? employeeStandardNet = _unitOfWork.EmployeeRepo.GetEmployeeStandardNet(employeeId);

                double? employeeSalary = employee.TotalSalary;
                var loanType = _unitOfWork.LoanTypeRepo.GetById(loanTypeCode);
                var loanTypeDetail = _unitOfWork.LoanTypeRepo.GetLoanTypeDetails(loanTypeCode);

                if (loanType.LoanCategoryCode == 2 || loanType.LoanCategoryCode == (int)LoanCategory.ByYears)
                {


                    if (loanTypeDetail.LoanDependOnCode.GetValueOrDefault() == 1)
                    {
                        var bandCodes = loanTypeDetail.SalaryItems;
                        string[] bands = bandCodes.Split(',');
                        var salaryInfo = _unitOfWork.EmployeeRepo.GetEmployeeSalaryDetails(employeeId,
                                                                                           ApplicationContext.AppConfiguration.CurrentLanguage);
                        employeeSalary = salaryInfo.Where(s => bands.Contains(s.BandCode.ToString())).Sum(s => s.ItemValue);
                    }
                    else if (loanTypeDetail.LoanDependOnCode == (byte)LoanDependOn.FromEmployeeStandardNet)
                    {
                        employeeSalary = new double?(employeeStandardNet.GetValueOrDefault());
                    }
                }

                return employeeSalary;
            }

            return new double?(0);
        }

        /// <summary>
        /// Supplies split rows for a request form. An existing request id with stored split rows
        /// returns those. Otherwise the loan type's split template is copied: parts that are not
        /// installments are fixed to one installment in the current month and year, installment
        /// parts start at zero count, period and year for the user to fill.
        /// LoanRequestSplitDetailCode numbers the rows 1, 2, 3 in template order.
        /// </summary>
        public List<LoanRequestSplitDetailDto> GetLoanTypeSplit(int loanTypeCode, int? loanRequestId)
        {
            if (loanRequestId != null && loanRequestId > 0)
            {
                var splitDetails = _unitOfWork.LoanRequestRepo.LoanRequestSplitDetail(loanRequestId.GetValueOrDefault());
                if (splitDetails != null && splitDetails.Count > 0)
                {
                    return _mapper.Map<List<LoanRequestSplitDetailDto>>(splitDetails);
                }
            }

            var lstSplit = _unitOfWork.LoanTypeRepo.GetLoanTypeSplit(loanTypeCode).Select(x => new LoanRequestSplitDetailDto
            {
                LoanPercentage = x.LoanPercentage,
                CalculateNumber = x.CalculateNumber,
                IsInstallment = x.IsInstallment,
                MaxInstallmentsCount = x.IsInstallment == false ? 1 : x.MaxInstallmentsCount,
                InstallmentsCount = x.IsInstallment == false ? 1 : 0,
                PYear = x.IsInstallment == false ? DateTime.Now.Year : 0,
                Period = x.IsInstallment == false ? DateTime.Now.Month : 0
            }).ToList();

            int splitDetailCode = 0;
            lstSplit.ForEach(x =>
            {
                splitDetailCode++;
                x.LoanRequestSplitDetailCode = splitDetailCode;
            });

            return lstSplit;
        }

        /// <summary>
        /// Tells whether a request exceeds its ceiling in a way that calls for an overload budget.
        /// Loan type 1 and creators without authorization 3995 get false; otherwise true only when
        /// the amount exceeds GetLoanAnnualMaximumExceedAmount, and a null limit yields false.
        /// </summary>
        public bool CheckLoanRequestIsOverloadBudget(LoanRequestDto loanRequest)
        {
            if (loanRequest.LoanTypeCode == 1)
            {
                return false;
            }

            var canAddRequestAsPowerOfAttorney = _unitOfWork.WfCommenRepo.CheckAuthorization(loanRequest.RecordAddBy, 3995);

            if (!canAddRequestAsPowerOfAttorney)
            {
                return false;
            }

            double? maxExceedAmount = GetLoanAnnualMaximumExceedAmount(loanRequest);

            if (loanRequest.LoanAmount > maxExceedAmount)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Computes the ceiling CheckLoanRequestIsOverloadBudget compares against. For ByYears it
        /// returns the larger of salary base times LoansAnnuaMaximumExceedSalary and the
        /// percentage-based amount: 5000 * 3 = 15000 against 5000 * 12 * 20 / 100 = 12000 gives
        /// 15000. For category 2 it returns the monthly ceiling, prorated and reduced as in
        /// validation but without the zero-attendance guard. Other categories return 0.
        /// </summary>
        private double? GetLoanAnnualMaximumExceedAmount(LoanRequestDto loanRequest)
        {
            double? employeeSalary = 0;
            double? amount = 0;

            var loanTypeDetails = _unitOfWork.LoanTypeRepo.GetLoanTypeDetails(loanRequest.LoanTypeCode);
            var employee = _unitOfWork.EmployeeRepo.GetById(loanRequest.EmployeeId);
            var employeeStandardNet = _unitOfWork.EmployeeRepo.GetEmployeeStandardNet(loanRequest.EmployeeId);

            var loanType = _unitOfWork.LoanTypeRepo.GetByLoanTypeById(loanRequest.LoanTypeCode);
            if (loanType.LoanCategoryCode == (byte)LoanCategory.ByYears)
            {
                var maxSalary = loanTypeDetails.LoansAnnuaMaximumExceedSalary.GetValueOrDefault();

                if (loanTypeDetails.LoanDependOnCode == (byte)LoanDependOn.FromEmployeeSalary)
                {
                    employeeSalary = employee.TotalSalary;
                }
                else if (loanTypeDetails.LoanDependOnCode == (byte)LoanDependOn.FromEmployeeStandardNet)
                {
                    employeeSalary = employeeStandardNet;
                }
                else if (loanTypeDetails.SalaryItems != null)
                {
                    var bandCodes = loanTypeDetails.SalaryItems;
                    string[] bands = bandCodes.Split(',');

                    var salaryInfo = _unitOfWork.EmployeeRepo.GetEmployeeSalaryDetails(loanRequest.EmployeeId,
                                                                                       ApplicationContext.AppConfiguration.CurrentLanguage);
                    employeeSalary = salaryInfo.Where(s => bands.Contains(s.BandCode.ToString()))
                                               .Sum(s => s.ItemValue);
                }

                double? maxExceedAmount = employeeSalary * maxSalary;
                var maxLoanPercent = loanTypeDetails.MaximumLoanpercent;

                var percentFromSalary = loanTypeDetails.LoanPercentFromSalaryTypeCode;
                double? loanAmount = employeeSalary * maxLoanPercent / 100;
                if (percentFromSalary == (int)LoanPercentFromSalaryType.BasedOnYearSalary)
                {
                    var salaryValue = employeeSalary * 12;
                    loanAmount = salaryValue * maxLoanPercent / 100;
                }
                else if (percentFromSalary == (int)LoanPercentFromSalaryType.BasedOnContractEndDate)
                {
                    int monthsToContractEnd = 0;
                    if (employee.ContractExpireDate != null)
                    {
                        monthsToContractEnd =
                        DateUtilities.GetMonthsBetween(employee.ContractExpireDate.GetValueOrDefault(), DateTime.Now);
                    }
                    else
                    {
                        monthsToContractEnd = maxSalary;
                    }
                    var salaryValue = employeeSalary * monthsToContractEnd;
                    loanAmount = salaryValue * maxLoanPercent / 100;
                }

                // When the percentage amount is null this comparison is false and null is
                // returned.
                if (maxExceedAmount > loanAmount)
                {
                    return maxExceedAmount;
                }
                else
                {
                    return loanAmount;
                }
            }
            else if (loanType.LoanCategoryCode == 2)
            {
                var loanPercentFromSalary = loanTypeDetails.LoanMonthlyPercentageFromSalary.GetValueOrDefault();

                if (loanTypeDetails.LoanDependOnCode == (byte)LoanDependOn.FromEmployeeSalary)
                {
                    employeeSalary = employee.TotalSalary;
                }
                else if (loanTypeDetails.LoanDependOnCode == (byte)LoanDependOn.FromEmployeeStandardNet)
                {
                    employeeSalary = employeeStandardNet;
                }
                else if (loanTypeDetails.SalaryItems != null)
                {
                    var bandCodes = loanTypeDetails.SalaryItems;
                    string[] bands = bandCodes.Split(',');
                    var salaryInfo = _unitOfWork.EmployeeRepo.GetEmployeeSalaryDetails(loanRequest.EmployeeId,
                                                                                       ApplicationContext.AppConfiguration.CurrentLanguage);
                    employeeSalary = salaryInfo.Where(s => bands.Contains(s.BandCode.ToString()))
                                               .Sum(s => s.ItemValue);
                }

                var startPeriodTransaction = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKeys.WFStartPeriodTransaction)));
                if (loanTypeDetails.DependActualWorkingDays)
                {
                    var attendanceDaysCount = _unitOfWork.EmployeeRepo.GetEmployeeAttendanceDaysCount(loanRequest.EmployeeId, loanRequest.RequestDate, startPeriodTransaction);
                    var monthelyWorkingDays = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKeys.WFMonthelyWorkingDays)));

                    employeeSalary = employeeSalary / monthelyWorkingDays * attendanceDaysCount;
                }

                var maxMonthlyPercentageFromSalary = ((employeeSalary * loanPercentFromSalary) / 100);

                if (loanTypeDetails.DependActualWorkingDays)
                {
                    var empTotalLoanAmountMonthly = _unitOfWork.LoanRequestRepo.GetEmployeeLoanAmountMonthlyRequestPerMonth(loanRequest.EmployeeId, loanRequest.RequestDate, startPeriodTransaction, loanRequest.LoanRequestId);//(مجموع قيمة قروض ضمن قروض هذا الشهر (معتمدة، جارية
                    maxMonthlyPercentageFromSalary = maxMonthlyPercentageFromSalary - empTotalLoanAmountMonthly;
                }

                return maxMonthlyPercentageFromSalary;
            }

            return amount;
        }

        /// <summary>
        /// Sends the first-signature push notification for a request to userIdz, with the recipient
        /// list used for receiver names; CancelRequest uses it, and Add builds the same payload
        /// inline.
        /// </summary>
        public void SendNotification(LoanRequestDto loanRequestDto
                                   , List<EmployeeDto> lstMailAddresses
                                   , List<int> userIdz)
        {
            var first_approval_sigId = _unitOfWork.LoanRequestSignatureRepo.GetSignatureIdForNotificationFirstSign(loanRequestDto.LoanRequestId.GetValueOrDefault());
            var firebaseNotificationModel = new FirebaseNotificationCommenDto()
            {
                UserIdz = userIdz,
                RequestType = (byte)((int)RequestType.LoanRequest),
                MailingList = lstMailAddresses,
                NotificationTemplateCode = (int)NotificationTemplateCodes.RequestFirstSignatureNotification,
                FirebaseRequestDataDto = new FirebaseRequestDataDto
                {
                    RequestId = loanRequestDto.LoanRequestId.GetValueOrDefault(),
                    SignatureId = first_approval_sigId,
                    RequestType = (byte)((int)RequestType.LoanRequest),
                    RequestStatus = (byte)RequestStatus.NotPending
                }
            };
            SendFirebaseNotification(loanRequestDto, firebaseNotificationModel);
        }

        /// <summary>
        /// Renders the notification template for the request first, then passes the completed model
        /// to the inherited single-argument SendFirebaseNotification.
        /// </summary>
        private void SendFirebaseNotification(LoanRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            firebaseNotification.MobileNotificationTemplate = GetNotificationTemplateForRequest(requestDto, firebaseNotification);
            SendFirebaseNotification(firebaseNotification);
        }

        /// <summary>
        /// Picks the notification template by template code and request type and renders both the
        /// body and the Arabic body with the same fields as mail. Unlike mail rendering, the
        /// signatory is the request's creator (RecordAddBy), and the employee lookup uses 0 when
        /// that user has no linked employee.
        /// </summary>
        private MobileNotificationTemplateDto GetNotificationTemplateForRequest(LoanRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(requestDto.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage);
            var securityUser = _unitOfWork.SecurityUserRepo.GetById(requestDto.RecordAddBy);
            var currentEmployee = _unitOfWork.EmployeeRepo.GetById(securityUser.EmployeeCode != null ? securityUser.EmployeeCode.Value : 0);
            var notificationTemplate = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            var model = _mapper.Map<MobileNotificationTemplateDto>(notificationTemplate);
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)DAL.Workflow.RequestType.LoanRequest);
            var requestTypedto = _mapper.Map<WfRequestTypeDto>(requestType);
            var fields = GetTemplateFields(GetSignatureLink(requestTypedto, requestDto.LoanRequestId.GetValueOrDefault()), requestDto, firebaseNotification.MailingList, employee, securityUser, currentEmployee);

            model.Body = _razorTemplateEngine.RazorParse(model.Body, fields);
            model.Arabic_Body = _razorTemplateEngine.RazorParse(model.Arabic_Body, fields);

            return model;
        }
    }
}
