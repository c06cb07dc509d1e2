/*
 * Handles signatures on penalty requests in the workflow: it lists signature and history rows for
 * display, and it validates and records one signer's decision before notifying the people
 * involved. A save runs in this order. SaveSignatureAsync calls ValidateSaveSignature. If the
 * signer has the HR approval function, it then recalculates the discount days against a monthly
 * cap, using UpdatePenaltyRequestDiscountInfo, CheckExceedMaximumPenaltiesPerMonth and
 * DtBeginDate. It then saves and commits, and only after that sends email, syncs payroll and
 * pushes a Firebase notification. AutoApprovedSignature sends each given signature through that
 * same save path. The inherited LogData is copied into the shared unit of work at the start of
 * every save, and display names switch between Arabic and English by the current language.
 */
namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    using AutoMapper;
    using BLL.Workflow.Helper;
    using BLL.Workflow._IAppServices.AdministrativeRequests;
    using DAL.Workflow;
    using DAL.Workflow.Entities;
    using DAL.Workflow.Entities.AdministrativeRequests;
    using DAL.Workflow.Models;
    using Microsoft.EntityFrameworkCore;
    using Models.Workflow;
    using Models.Workflow.AdministrativeRequests.Dto;
    using Models.Workflow.BasicData.Dto;
    using Models.Workflow.General;
    using Models.Workflow.Resource;
    using SharedKernel.Global.Dto;
    using DALTATO.ExtensionMethods.Paging;
    using DALTATO.Exceptions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Mail;
    using System.Threading.Tasks;

    public class PenaltyRequestSignaturesAppService : WFCommonRequestFunctions, IPenaltyRequestSignaturesAppService
    {
        /// <summary>
        /// These hold the same unit of work and mapper that the constructor passes to the base
        /// class, so repository edits made here and in the inherited helpers go into one Commit.
        /// </summary>
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public PenaltyRequestSignaturesAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public List<PenaltyRequestDto> GetRequestHistory(RequestSearchDto requestSearchDto)
        {
            // The search DTO goes through AutoMapper into the repository's model, and the entities
            // that come back are mapped to DTOs without extra filtering.
            var searchModel = _mapper.Map<RequestSearchModel>(requestSearchDto);
            var penaltys = _unitOfWork.PenaltyRequestSignaturesRepo.GetRequestHistory(searchModel);
            return _mapper.Map<List<PenaltyRequestDto>>(penaltys);
        }


        public IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto)
        {
            var searchModel = _mapper.Map<RequestSearchModel>(requestSearchDto);
            // Each history row keeps only the employee code, creation date and department
            // approval. The status name is read from the status navigation in the current
            // language.
            return _unitOfWork.PenaltyRequestSignaturesRepo.GetRequestHistory(searchModel).Select(p => new EmployeeRequestHistoryDto {
                EmployeeCode = p.EmployeeCode,
                RequestDate = p.CreationDate,
                DepartmentApproval = p.DepartmentApproval,
                DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.DepartmentApprovalStatusNavigation.RequestStatusName : p.DepartmentApprovalStatusNavigation.RequestStatusNameEn
            }).ToList();
        }

        /// <summary>
        /// Returns one page of signature rows for the search, with labels in the current language
        /// and position names filled in after paging. An empty page is reported as an exception,
        /// not as an empty result.
        /// </summary>
        public PagingResult<PenaltyRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto searchDto)
        {
            var searchModel = _mapper.Map<RequestSearchModel>(searchDto);
            // The request-date range comes from SrchFromDate and SrchToDate and replaces whatever
            // the mapper produced for those properties.
            searchModel.FromRequestDate = searchDto.SrchFromDate;
            searchModel.ToRequestDate = searchDto.SrchToDate;

            // The projection and ToPagingResult run on the repository query, so only the requested
            // page is built into grid DTOs.
            PagingResult<PenaltyRequestSignatureGridDto> penaltyRequestLists = _unitOfWork.PenaltyRequestSignaturesRepo.GetPenaltyRequestSignatureByUser(searchModel)
                 .Include(p => p.WFPenaltyRequestNavigation.EmployeesCodeNavigation)
                 .Select(p => new PenaltyRequestSignatureGridDto
                 {
                     PenaltyRequestCode = p.PenaltyRequestCode,
                     PenaltyRequestSignatureCode = p.PenaltyRequestSignatureCode,
                     EmployeeCode = p.WFPenaltyRequestNavigation.EmployeeCode,
                     EmployeeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WFPenaltyRequestNavigation.EmployeesCodeNavigation.ArabicName : p.WFPenaltyRequestNavigation.EmployeesCodeNavigation.Name,
                     PenaltyDate = p.WFPenaltyRequestNavigation.PenaltyDate,
                     RequestStatusName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WFRequestStatusNavigation.RequestStatusName : p.WFRequestStatusNavigation.RequestStatusNameEn,
                     MainType = p.WFPenaltyRequestNavigation.MainType,
                     PenaltyName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WFPenaltyRequestNavigation.PenaltiesListNavigation.Arabic_Name : p.WFPenaltyRequestNavigation.PenaltiesListNavigation.Name,
                     SignatureComment = p.SignatureComment,
                     StepNumber = p.StepNumber,
                     Approved = p.Approved,
                     PositionCode = p.WFPenaltyRequestNavigation.EmployeesCodeNavigation.PositionCode,
                     DepartmentApproval= p.WFPenaltyRequestNavigation.DepartmentApproval,
                     IsInverse=string.IsNullOrEmpty (p.SignatureCommentInverse)? false: true
                 }).ToPagingResult(searchDto.PagingRequest);
            // Get Position Name
            List<Position> listEmpPositions = _unitOfWork.WfCommenRepo.GetPositionByCods(penaltyRequestLists.Items.Select(p => p.PositionCode).ToList());
            // Positions for the whole page are fetched in one call and then matched in memory by
            // PositionCode. A code with no match leaves PositionName null.
            penaltyRequestLists.Items.ForEach(x => x.PositionName = listEmpPositions.Where(p => p.PositionCode == x.PositionCode).Select(p => ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.ArabicName : p.Name).FirstOrDefault());


            // A result whose Count is zero or less throws NotExistException, so callers must
            // handle that exception to show an empty list.
            if (penaltyRequestLists.Count <= 0)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return penaltyRequestLists;
        }

        /// <summary>
        /// Reads a signature through the repository and maps it to a DTO. ValidateSaveSignature
        /// uses it to check the signature's current turn and owner.
        /// </summary>
        public PenaltyRequestSignatureDto GetSignatureById(int PenaltyRequestSignatureCode)
        {
            return _mapper.Map<PenaltyRequestSignatureDto>(_unitOfWork.PenaltyRequestSignaturesRepo.GetSignatureById(PenaltyRequestSignatureCode));
        }

        /// <summary>
        /// Runs every check that must pass before a signature is stored, and throws CustomException
        /// on the first one that fails. In order, it checks the closing period, the final-step
        /// email recipients, the employee's active user, the comment rules, and then the
        /// signature's turn and owner.
        /// </summary>
        private void ValidateSaveSignature(PenaltyRequestSignatureDto dto)
        {
            PenaltyRequest penaltyRequest = _unitOfWork.PenaltyRequestRepo.GetById(dto.PenaltyRequestCode);
            WfRequestType requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.Penalty);

            // The closing check uses the penalty date, not today's date, so the period the penalty
            // belongs to decides whether it can still be signed.
            ValidateClosingRequest((int)RequestType.Penalty, penaltyRequest.PenaltyDate, dto.UserCode);

            // The step being signed is final when its StepNumber equals the highest StepNumber
            // among the request's signatures. For example, with steps 1, 2 and 3, only signing
            // step 3 counts as final.
            var maxStep = penaltyRequest.WFPenaltyRequestSignature.Select(x => x.StepNumber).Max();
            var stepNumber = penaltyRequest.WFPenaltyRequestSignature.FirstOrDefault(x => x.PenaltyRequestSignatureCode == dto.PenaltyRequestSignatureCode).StepNumber;
            bool isFinalStep = maxStep == stepNumber;

            // The recipient check runs only when the penalty request type sends email, this is the
            // final step, and the track lists user types to email after tracking.
            if (requestType.SendEmailNotification & isFinalStep
                && !string.IsNullOrEmpty(penaltyRequest.TrackCodeNavigation.SendEmailAfterTrackToUserTypes))
            {
                // SendEmailAfterTrackToUserTypes is a comma-separated list of user-type numbers.
                // Each entry must parse as an int, or int.Parse throws.
                var emails = penaltyRequest.TrackCodeNavigation.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();

                foreach (var emp in emails)
                {
                    int? empType = _unitOfWork.EmployeeRepo.GetEmployeeType(penaltyRequest.EmployeeCode, emp);
                    EmployeeDto currentEmployee = GetEmployeeByUserType(empType, emp);

                    // For each listed user type, the matching employee is resolved for the
                    // penalised employee. A missing one blocks the save unless the track is set to
                    // skip that email.
                    if (currentEmployee == null
                            && !penaltyRequest.TrackCodeNavigation.SkippSendEmailAfterTrack)
                    {
                        throw new CustomException(WorkflowCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist);
                    }
                }
            }

            // check if request require fillup delevipav(active user )  
            bool RequireActiveUserForPenaltyApproval = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKeys.WFRequireActiveUserForPenaltyApproval)));
            // When the setting is on, the final approval needs the penalised employee to have a
            // security user whose RandomPasswordStatus equals the active status.
            if (isFinalStep & RequireActiveUserForPenaltyApproval)
            {
                SecurityUser secUser = _unitOfWork.SecurityUserRepo.GetUserByEmployeeCode(penaltyRequest.EmployeeCode);
                if (secUser == null || secUser.RandomPasswordStatus != (int)DelivapStatus.DelivaporFawryActive)
                {
                    throw new CustomException(WorkflowCommonRes.PenaltyRequestCannotBeApprovedBecauseTheEmployeeDoesNotHaveActiveUser);
                }
            }
            // An Approved value of 2 with an empty comment is rejected only when the penalty type
            // makes refusal comments mandatory. A value of 3 with an empty comment is always
            // rejected.
            if (dto.Approved == 2 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (_unitOfWork.WfCommenRepo.CheckSignatureRefusedComentMandatory((int)RequestType.Penalty))
                {
                    throw new CustomException(WorkflowCommonRes.MsgSignatureRefusedComentMandatory);
                }
            }
            else if(dto.Approved == 3 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                throw new CustomException(WorkflowCommonRes.SignatureCommentInverseRequired);
            }

            // The turn is read from the stored signature, not from the incoming DTO. A Complete
            // turn means it was already acted on, and Waiting means earlier steps are still open.
            // Any other turn must belong to dto.UserCode.
            PenaltyRequestSignatureDto signature = GetSignatureById(dto.PenaltyRequestSignatureCode);
            if (signature.Turn == (byte)SignatureTurn.Complete)
            {
                throw new CustomException(WorkflowCommonRes.SignatureActionTaken);
            }
            else if (signature.Turn == (byte)SignatureTurn.Waiting)
            {
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingYourTurn);
            }
            else if (signature.UserCode != dto.UserCode)
            {
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingInThisUser);
            }
        }

        /// <summary>
        /// Saves one signer's decision and returns the code the repository gives back from
        /// SaveSignature. That code is treated as the next user, and a value above zero means
        /// another signer follows. Validation, entity edits and the commit run first; mail, payroll
        /// sync and the push notification run after the data is stored.
        /// </summary>
        public async Task<int> SaveSignatureAsync(PenaltyRequestSignatureDto dto)
        {
            // LogData must be set on the unit of work before any edit so that the changes made in
            // this call carry the caller's log data. AutoApprovedSignature relies on this by
            // setting LogData before it calls this method.
            _unitOfWork.LogData = LogData;
            ValidateSaveSignature(dto);
            // A null SignatureDate becomes default(DateTime), so the time string becomes 00:00:00
            // and the Hijri date is derived from that same default value.
            dto.SignatureTime = dto.SignatureDate.GetValueOrDefault().ToString("HH:mm:ss");
            dto.SignatureDateHijri = DateUtilities.ConvertDateToHijri(dto.SignatureDate.GetValueOrDefault());
            dto.Turn = (byte)SignatureTurn.Complete;

            // Only users authorised for the penalty signature approval screen may change the
            // discount fields on the request.
            bool isHR = _unitOfWork.WfCommenRepo.CheckAuthorization(dto.UserCode, (int)Functions.SignatureApprovalScreensPenality);

            PenaltyRequest penaltyRequest = _unitOfWork.PenaltyRequestRepo.GetByIdAsQueryable(dto.PenaltyRequestCode).FirstOrDefault();
            if (isHR)
            {
                // Saves coming from the index screen or from mobile do not carry discount values,
                // so the stored ones are copied into the DTO. UpdatePenaltyRequestDiscountInfo
                // then recalculates without taking edits from the client.
                if (dto.FromSaveIndex || dto.IsMobile)
                {
                    dto.PenaltyRepeat = penaltyRequest.PenaltyRepeat;
                    dto.DiscountByDay = penaltyRequest.DiscountByDay;
                    dto.DiscountByValue = penaltyRequest.DiscountByValue;
                }

                UpdatePenaltyRequestDiscountInfo(dto, penaltyRequest);
            }
            // A separate authorisation, for the penalty screen, lets the signer replace the
            // penalty code on the request card. A null PenaltyCode leaves it unchanged.
            if (_unitOfWork.WfCommenRepo.CheckAuthorization(dto.UserCode, (int)Functions.PenaltyScreen))
            {
                // update penalty card for hr
                if (dto.PenaltyCode.HasValue)
                {
                    penaltyRequest.PenaltyCode = dto.PenaltyCode.Value;
                    _unitOfWork.PenaltyRequestRepo.Edit(penaltyRequest);

                }
            }



            long nextSignId = 0;
            PenaltyRequestSignature penaltyRequestSignature = _mapper.Map<PenaltyRequestSignature>(dto);

            // The repository stores the signature and returns the next user's code. Through
            // nextSignId it returns the id of the next signature, which is later used for the step
            // number in the push notification.
            var userCode = _unitOfWork.PenaltyRequestSignaturesRepo.SaveSignature(penaltyRequestSignature, RequestType.Penalty, out nextSignId);
            // This commit persists the signature together with any discount or penalty-code edits
            // made above, before any notification goes out.
            _unitOfWork.Commit();


            // The DTO is mapped from the entity loaded before the save, and its DepartmentApproval
            // later decides the after-track email, the payroll sync and the after-track push
            // template.
            PenaltyRequestDto requestDto = _mapper.Map<PenaltyRequestDto>(penaltyRequest);

            // The list returned by the mail step holds the employees notified after tracking, and
            // it is passed into the push notification below.
            List<int> UsersNotifAfterTrack = await SendMailAsync(dto, userCode, requestDto);
            SyncPenaltyRequestWithPayRoll(requestDto);
            try
            {
                // Building and sending the push notification sits inside try/catch, so an
                // exception there does not change the return value of the save.
                int stepNumber = _unitOfWork.PenaltyRequestSignaturesRepo.GetSignatureStepNumber(nextSignId);

                FirebaseNotificationCommenDto firebaseNotification = new FirebaseNotificationCommenDto
                {
                    RequestType = (int)RequestType.Penalty,
                    NextUserId = userCode,
                    AddBy = requestDto.CreatedBy,
                    EmployeeCode = requestDto.EmployeeCode,
                    RequestDate = requestDto.CreationDate,
                    CurrentUserCode = dto.UserCode,
                    NotificationTemplateCode = GetNotificationTemplateForRequest(dto.Approved),
                    UsersNotifAfterTrack = UsersNotifAfterTrack,
                    FirebaseRequestDataDto = new FirebaseRequestDataDto
                    {
                        RequestId = dto.PenaltyRequestCode,
                        SignatureId = nextSignId,
                        StepNumber = stepNumber,
                        RequestStatus = userCode > 0 ? (byte)0 : dto.Approved,
                        RequestType = (int)RequestType.Penalty
                    }
                };
                SendFirebaseNotification(requestDto, firebaseNotification);
            }
            catch (Exception ex) { }

            return userCode;
        }
        /// <summary>
        /// Sends the request to the payroll sync only when its department approval is Approved. Any
        /// other state returns without doing anything.
        /// </summary>
        private void SyncPenaltyRequestWithPayRoll(PenaltyRequestDto penaltyRequestDto)
        {
            if (penaltyRequestDto.DepartmentApproval != (byte)DepartmentApproval.Approved) { return; };

            RequestsSignatureModel requestsSignatureModel = new RequestsSignatureModel
            {
                MainType = (int)penaltyRequestDto.MainType,
                RequestCode = penaltyRequestDto.PenaltyRequestCode,
                RequestTypeCode = (int)RequestType.Penalty
            };

            SyncWithPayRollRepo(requestsSignatureModel);
        }

        /// <summary>
        /// Writes the signer's repeat and discount values onto the request and marks it edited; the
        /// commit happens later in SaveSignatureAsync. When the monthly cap is exceeded, part of
        /// the days move to next month. For example, with a cap of 5, 4 existing days and 3 new
        /// ones, 1 day stays in this month and 2 move to next month.
        /// </summary>
        private void UpdatePenaltyRequestDiscountInfo(PenaltyRequestSignatureDto dto, PenaltyRequest penaltyRequest)
        {
            if (CheckExceedMaximumPenaltiesPerMonth(penaltyRequest.PenaltyRequestCode, penaltyRequest.EmployeeCode, dto.DiscountByDay.GetValueOrDefault(), out decimal discountByDayMonth, out decimal discountByDayNextMonth))
            {
                penaltyRequest.PenaltyRepeat = dto.PenaltyRepeat;
                penaltyRequest.DiscountByDay = discountByDayMonth;
                penaltyRequest.MovePenaltyToNextMonth = true;
                penaltyRequest.DiscountByDayNextMonth = discountByDayNextMonth;
                penaltyRequest.DiscountByValueNextMonth = penaltyRequest.DiscountByValueNextMonth;
            }
            else
            {
                penaltyRequest.PenaltyRepeat = dto.PenaltyRepeat;
                penaltyRequest.DiscountByDay = dto.DiscountByDay;
                penaltyRequest.DiscountByValue = dto.DiscountByValue;
                penaltyRequest.MovePenaltyToNextMonth = false;
                penaltyRequest.DiscountByDayNextMonth = 0;
                penaltyRequest.DiscountByValueNextMonth = penaltyRequest.DiscountByValueNextMonth;
            }
            _unitOfWork.PenaltyRequestRepo.Edit(penaltyRequest);
        }

        /// <summary>
        /// Returns the start of the current transaction period and gives its end, one month later,
        /// through dtEndDate. The configured start day must be a valid day of the current month for
        /// the DateTime constructor.
        /// </summary>
        private DateTime DtBeginDate(out DateTime dtEndDate)
        {
            int transStartPeriod = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKeys.WFStartPeriodTransaction)));

            DateTime dtBeginDate;

            // If the configured day is still ahead in this month, the period started in the
            // previous month. With start day 25 and today the 10th of March, the period runs from
            // 25 February to 25 March. On the 28th of March it runs from 25 March to 25 April.
            if (transStartPeriod > DateTime.Now.Day)
            {
                dtBeginDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, transStartPeriod).AddMonths(-1);
                dtEndDate = dtBeginDate.AddMonths(1);
            }
            else
            {
                dtBeginDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, transStartPeriod);
                dtEndDate = dtBeginDate.AddMonths(1);
            }

            return dtBeginDate;
        }

        /// <summary>
        /// Returns the total penalty days of the employee in the current period, excluding the given request
        /// </summary>
        public decimal GetPenalitesDaysCountPerMonth(int employeeCode, int penaltyRequestCode)
        {
            DateTime dtBeginDate = DtBeginDate(out DateTime dtEndDate);
            DateTime beginDate = dtBeginDate.Date;
            DateTime endDate = dtEndDate.Date;

            // Leaving out the given request keeps its own days from being counted twice when the
            // same request is recalculated. Closed requests are skipped, and both ends of the date
            // range are inclusive.
            var penalties = _unitOfWork.PenaltyRequestRepo.GetAll()
                .Where(p => p.PenaltyRequestCode != penaltyRequestCode
                            && p.EmployeeCode == employeeCode
                            && p.PenaltyDate >= beginDate && p.PenaltyDate <= endDate
                            && p.Closed != true);
            var result = penalties.Sum(p => p.DiscountByDay);
            // A null sum, where no request has DiscountByDay set, becomes 0.
            return result.GetValueOrDefault();
        }

        /// <summary>
        /// Check if the employee's penalty days in the current month exceed MaximumPenaltiesPerMonth (config param)
        /// </summary>
        private bool CheckExceedMaximumPenaltiesPerMonth(int penaltyRequestCode, int employeeCode, decimal discountByDay, out decimal discountByDayMonth, out decimal discountByDayNextMonth)
        {
            // Both out values start at 0, so callers get 0 on the early under-cap return.
            discountByDayMonth = 0;
            discountByDayNextMonth = 0;

            int MaximumPenaltiesPerMonth = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKeys.WFMaximumPenaltiesPerMonth)));

            // The total is the days already in the period plus the new request's days, compared
            // with the cap read from config as an integer.
            decimal countOfPenaltiesInCurrentMonth = GetPenalitesDaysCountPerMonth(employeeCode, penaltyRequestCode) + discountByDay;

            if (countOfPenaltiesInCurrentMonth < MaximumPenaltiesPerMonth)
            {
                return false;
            }

            // The overflow moves to next month but never more than the request's own days. With a
            // cap of 5, 8 existing days and 2 new ones, the total is 10, all 2 days move to next
            // month and 0 stay.
            discountByDayNextMonth = Math.Min(countOfPenaltiesInCurrentMonth - MaximumPenaltiesPerMonth, discountByDay);
            discountByDayMonth = discountByDay - discountByDayNextMonth;

            // When the total equals the cap, the split gives 0 days for next month and the method
            // returns false. The caller then takes the under-cap branch and uses the DTO values
            // directly.
            return countOfPenaltiesInCurrentMonth > MaximumPenaltiesPerMonth;
        }

        /// <summary>
        /// Builds the signature email and sends it through SendSignaturedMail only when inherited
        /// SendMailData.IsSendMail is on. It returns the employee ids notified after tracking, or
        /// an empty list when mail is off.
        /// </summary>
        private async Task<List<int>> SendMailAsync(PenaltyRequestSignatureDto dto, int userCode, PenaltyRequestDto requestDto)
        {
            List<int> EmployeeIdAfterTrack = new List<int>();
            if (SendMailData.IsSendMail)
            {
                // The signer is looked up with the DirectManager user type and their own user
                // code, and the result is used as the signatory shown in the templates.
                int? currentUserType = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)EmployeeType.DirectManager, dto.UserCode);
                var currentEmployee = GetEmployeeByUserType(currentUserType, (int)EmployeeType.DirectManager, dto.UserCode);

                // Get Template After Track
                EmailTemplateDto emailTemplateAfterTrack = new EmailTemplateDto();
                // An after-track template is built only when the department approval is set. A
                // value of 1 picks the approved after-track template code and any other non-zero
                // value picks the refused one.
                if (requestDto.DepartmentApproval != 0)
                {
                    int? EmailUserTypeAfterTrackTemplateCode = (requestDto.DepartmentApproval == 1) ?
                                    requestDto.TrackCodeNavigation.EmailUserTypeAfterTrackTemplateCode :
                                    requestDto.TrackCodeNavigation.EmailUserTypeRefusedAfterTrackTemplateCode;

                    emailTemplateAfterTrack = GetEmailTemplateForRequest(requestDto, dto.Approved, currentEmployee, null, EmailUserTypeAfterTrackTemplateCode);
                }
                /// Get Attachment if Archive
                List<Attachment> attachments = null;
                string reportUrl = ApplicationContext.AppConfiguration.CrystalReportUrl;
                bool isRequestArchive = _unitOfWork.RequestTypeRepo.CheckIsRequestTypeArchived((int)RequestType.Penalty);
                // The PDF attachment is produced only when penalty requests are archived, the
                // request is department-approved, and a report URL is configured.
                if (isRequestArchive && (requestDto.DepartmentApproval == (byte)DepartmentApproval.Approved && !string.IsNullOrEmpty(reportUrl)))
                {
                    attachments = await GetAttachement(requestDto);
                }

                SignatureMailDto signatureMail = new SignatureMailDto
                {
                    EmployeeId = requestDto.EmployeeCode,
                    RequestCreatedBy = requestDto.CreatedBy,
                    RequestId = requestDto.PenaltyRequestCode.GetValueOrDefault(),
                    NextUserTrackCode = userCode,
                    RequestTypeId = (int)RequestType.Penalty,
                    TrackCode = requestDto.TrackCode,
                    Approved = dto.Approved,
                    UserId = dto.UserCode,
                    emailTemplate = GetEmailTemplateForRequest(requestDto, dto.Approved, currentEmployee, null),
                    sendingEmailTemplate = userCode <= 0 ? null : GetEmailTemplateForRequest(requestDto, (byte)SignStatus.Waiting, currentEmployee, null),
                    DepartmentApproval = requestDto.DepartmentApproval,
                    emailTemplateAfterTrack = emailTemplateAfterTrack,
                    Attachments = attachments
                };
                EmployeeIdAfterTrack = SendSignaturedMail(signatureMail);
            }
            return EmployeeIdAfterTrack;
        }

        /// <summary>
        /// Creates the penalty report PDF, returns it as a mail attachment, and also saves a copy
        /// in the request's workflow attachment folder and registers it as a report-archive file.
        /// Any exception is caught, so the list may come back empty.
        /// </summary>
        private async Task<List<Attachment>> GetAttachement(PenaltyRequestDto requestDto)
        {
            // The report is requested on behalf of ModifiedBy when it is positive; otherwise
            // CreatedBy is used.
            var creatorId = requestDto.ModifiedBy > 0 && requestDto.ModifiedBy != null ? requestDto.ModifiedBy.Value : requestDto.CreatedBy;
            List<Attachment> attachments = new List<Attachment>();

            try
            {
                var crystalRequest = GetCrystalReportRequest(creatorId, requestDto.EmployeeCode);
                crystalRequest.QueryString = new ReportQueryString()
                {
                    ReportName = "Penality.RPT",
                    ReportArea = "WorkFlow",
                    SelectionFormula = "{WF_PenaltyRequest.PenaltyRequestCode}=" + requestDto.PenaltyRequestCode.ToString(),
                    EmailDate = DateTime.Now.ToString("dd/MM/yyyy"),
                    EmailTo = MapFromEmployee(_unitOfWork.EmployeeRepo.GetEmployeeTargetByEmployee(requestDto.EmployeeCode)).EMail
                };

                byte[] fileAsBytes = await GenerateCrystalReportAsync(crystalRequest);
                using (var stream = new System.IO.MemoryStream(fileAsBytes))
                {
                    // The attachment gets its own MemoryStream over the bytes, so it can still be
                    // read after the using block ends.
                    Attachment attachment = new Attachment(new System.IO.MemoryStream(fileAsBytes), "Penality.pdf", "application/pdf");
                    attachments.Add(attachment);

                    // Save the file into Attachment Folder
                    var documentInBase64 = Convert.ToBase64String(fileAsBytes);
                    var filePath = new LocalStorageManagement().GetWorkFlowPathAttachment((int)requestDto.PenaltyRequestCode, RequestType.Penalty);
                    new LocalStorageManagement().SaveFile(filePath, documentInBase64, "Penality_Sig.pdf");

                    List<RequestsFile> requestsFiles = new List<RequestsFile>();
                    RequestsFile requestsFile = new RequestsFile();
                    requestsFile.RequestId = requestDto.PenaltyRequestCode.GetValueOrDefault();
                    requestsFile.RequestTypeCode = (byte)RequestType.Penalty;
                    requestsFile.FileName = "Penality_Sig.pdf";
                    requestsFile.IsReportArchive = true;
                    requestsFiles.Add(requestsFile);
                    _unitOfWork.PenaltyRequestRepo.AddRequestsFiles(requestsFiles);
                    stream.Dispose();
                }
            }
            catch (Exception ex)
            {
            }

            return attachments;
        }

        #region Template  
        /// <summary>
        /// Builds one email template for the request. The emptype parameter holds a SignStatus
        /// value that picks the template by the employee's LevelCode, and a templateAfterTrack
        /// code, when given, replaces that choice. It then fills the body, message and subject with
        /// the request's fields.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForRequest(PenaltyRequestDto penaltyRequest, byte emptype, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, int? templateAfterTrack = null)
        {
            EmployeeInfo employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(penaltyRequest.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage);
            EmailTemplateDto emailTemplate = new EmailTemplateDto();

            // A status other than Accept, Refuse, Waiting or Review keeps the empty template
            // created above, unless templateAfterTrack replaces it.
            switch (emptype)
            {
                case (byte)SignStatus.Accept:
                    { 
                        emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)WFNotificationTemplate.PenaltyApproveSendMail, employee.LevelCode));                       
                        break;
                    }
                case (byte)SignStatus.Refuse:
                    {
                        emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)WFNotificationTemplate.PenaltyRefuseSendMail, employee.LevelCode));
                        break;
                    }
                case (byte)SignStatus.Waiting:
                case (byte)SignStatus.Review:
                    {
                        emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)WFNotificationTemplate.PenaltyReviewSendMail, employee.LevelCode));
                        break;
                    }
            }
            if (templateAfterTrack.HasValue)
                emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplateByCode(templateAfterTrack.Value));

            WfRequestType requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.Penalty);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);

            // The template fields include a signature link built from the penalty request type and
            // the request code, along with the employee, signatory and receiver names.
            PenaltyRequestFields fields = GetTemplateFields(GetSignatureLink(requestTypeDto, penaltyRequest.PenaltyRequestCode.GetValueOrDefault()), penaltyRequest, signatoryEmployee, receiverUser, employee);

            emailTemplate.Body = _razorTemplateEngine.RazorParse(emailTemplate.Body, fields);
            // MessageTemplate is filled the same way as the body and then stripped of HTML. An
            // empty or null message is left as it is.
            if (!string.IsNullOrEmpty(emailTemplate.MessageTemplate))
            {
                emailTemplate.MessageTemplate = _razorTemplateEngine.RazorParse(emailTemplate.MessageTemplate, fields);
                emailTemplate.MessageTemplate = _razorTemplateEngine.HTMLStripper(emailTemplate.MessageTemplate);
            }
            if (emailTemplate.SubjectAppendCode.HasValue)
            {
                string subjectAppend = string.Empty;
                // SubjectAppendCode chooses which employee name goes after the subject. An
                // unrecognised code still appends a single space.
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.Arabic:
                        subjectAppend = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.English:
                        subjectAppend = employee.English_Name;
                        break;
                }
                emailTemplate.Subject += " " + subjectAppend;
            }
            return emailTemplate;
        }

        /// <summary>
        /// Maps the signer's decision to a push template code. Accept maps to approved, Refuse to
        /// refused, and any other value to the HR template.
        /// </summary>
        private int GetNotificationTemplateForRequest(byte Approved)
        {
            if ((byte)SignStatus.Accept == Approved)
            {
                return (int)WFNotificationTemplate.PenaltyRequestApproved;
            }
            else if ((byte)SignStatus.Refuse == Approved)
            {
                return (int)WFNotificationTemplate.PenaltyRequestRefused;
            }

            return (int)WFNotificationTemplate.PenaltyRequestHR;
        }

        /// <summary>
        /// The normal mobile template must be built before NotificationTemplateCode is overwritten,
        /// because the overload reads that code. The after-track template is then built from the
        /// approved or refused code chosen by DepartmentApproval.
        /// </summary>
        private void SendFirebaseNotification(PenaltyRequestDto penaltyRequest, FirebaseNotificationCommenDto firebaseNotification)
        {
            firebaseNotification.MobileNotificationTemplate = GetNotificationTemplateForRequest(penaltyRequest, firebaseNotification);
            if (penaltyRequest.DepartmentApproval != 0)
            {
                firebaseNotification.NotificationTemplateCode =
                    penaltyRequest.DepartmentApproval == 1 ? (int)WFNotificationTemplate.SendPenaltyRequestApproved : (int)WFNotificationTemplate.SendPenaltyRequestRefused;

                firebaseNotification.MobileNotificationTemplateAfterTrack = GetNotificationTemplateForRequest(penaltyRequest, firebaseNotification);
            }
            SendFirebaseNotificationSig(firebaseNotification);

        }

        /// <summary>
        /// Looks up the mobile template by the notification's template code and request type. It
        /// fills both the English and Arabic bodies with the same fields, using the current user as
        /// signatory and no receiver.
        /// </summary>
        private MobileNotificationTemplateDto GetNotificationTemplateForRequest(PenaltyRequestDto penaltyRequest, FirebaseNotificationCommenDto firebaseNotification)
        {
            var empType = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)EmployeeType.DirectManager, firebaseNotification.CurrentUserCode);
            var currentEmployee = GetEmployeeByUserType(empType, (int)EmployeeType.DirectManager, firebaseNotification.CurrentUserCode);

            EmployeeInfo employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(penaltyRequest.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage);
            MobileNotificationTemplate notificationTemplate = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            var mobileNotificationTemplateDto = _mapper.Map<MobileNotificationTemplateDto>(notificationTemplate);

            WfRequestType requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.Report);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);


            PenaltyRequestFields fields = GetTemplateFields(GetSignatureLink(requestTypeDto, penaltyRequest.PenaltyRequestCode.GetValueOrDefault()), penaltyRequest, currentEmployee, null, employee);
            mobileNotificationTemplateDto.Body = _razorTemplateEngine.RazorParse(mobileNotificationTemplateDto.Body, fields);
            mobileNotificationTemplateDto.Arabic_Body = _razorTemplateEngine.RazorParse(mobileNotificationTemplateDto.Arabic_Body, fields);

            return mobileNotificationTemplateDto;
        }

        /// <summary>
        /// Copies employee, request and signer details into the Razor model. A null signatory or
        /// receiver gives empty names, and the penalty date is formatted as yyyy-MM-dd.
        /// </summary>
        private static PenaltyRequestFields GetTemplateFields(string signatureLink, PenaltyRequestDto penaltyRequest, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, EmployeeInfo employee)
        {
            PenaltyRequestFields fields = new PenaltyRequestFields();
            fields.EmployeeName = employee.English_Name;
            fields.EmployeeNameAr = employee.Arabic_Name;
            fields.DepartmentName = employee.DepartmentName;
            fields.DepartmentNameAr = employee.DepartmentNameAr;
            fields.SectionName = employee.SectionName;
            fields.SectionNameAr = employee.SectionNameAr;
            fields.PenaltyDate = penaltyRequest.PenaltyDate.ToString("yyyy-MM-dd");
            fields.PositionName = employee.PositionName;
            fields.PositionNameAr = employee.PositionNameAr;
            fields.EmployeeCode = employee.EmployeeCode.ToString();
            fields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            fields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;
            fields.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;
            fields.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;
            fields.SignatureLink = signatureLink;
            return fields;
        }
        #endregion

        /// <summary>
        /// Signs each listed signature automatically with the values in signature, one at a time
        /// and in order. Each pass goes through SaveSignatureAsync, so all its checks and
        /// notifications apply. An exception for one id is caught and the loop moves on to the next
        /// id.
        /// </summary>
        public async Task AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            foreach (var sigId in signatureIdz)
            {
                try
                {
                    // The long id is cast to int for the repository lookup.
                    PenaltyRequestSignature penalitySignature = _unitOfWork.PenaltyRequestSignaturesRepo.GetSignatureById((int)sigId);

                    // LogData is set to the signature owner before saving, because
                    // SaveSignatureAsync copies it into the unit of work.
                    LogData = HeaderData.CreateAutoApproveRequestLogData(penalitySignature.UserCode, (int)Functions.PenaltyApprove);

                    penalitySignature.SignatureDate = signature.SignatureDate;
                    penalitySignature.SignatureTime = signature.SignatureTime;
                    penalitySignature.SignatureDateHijri = signature.SignatureDateHijri;
                    penalitySignature.Turn = signature.Turn;
                    penalitySignature.Approved = signature.Approved;
                    penalitySignature.SignatureComment = signature.SignatureComment;

                    // The mapped DTO keeps the stored UserCode, which is what lets the owner check
                    // in ValidateSaveSignature pass for a pending signature.
                    var penaltyRequestSignature = _mapper.Map<PenaltyRequestSignature, PenaltyRequestSignatureDto>(penalitySignature);
                    await SaveSignatureAsync(penaltyRequestSignature);
                }
                catch (Exception ex) { }
            }
        }
    }
}
