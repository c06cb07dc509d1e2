/*
 * Records one user's decision (approve, refuse or inverse) on a step of a promotion request's
 * signature track, then brings payroll, email and push notifications in line with it. It also
 * serves signature grids and request history. SaveSignature runs ValidateSaveSignature, stamps the
 * time and Hijri date, lets the repository save and pick the next signer, and commits. It then
 * reloads the request, syncs payroll, and sends mail and a Firebase notification inside a try that
 * swallows every exception. Email and mobile texts come from stored templates rendered by Razor
 * against one PromotionRequestFields object. AutoApprovedSignature feeds stored signatures back
 * through SaveSignature, setting the shared LogData first.
 */
using AutoMapper;
using BLL.Workflow._IAppServices.FinancialRequests;
using BLL.Workflow.AppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.FinancialRequests.Dto;
using Models.Workflow.General;
using Models.Workflow.Resource;
using SharedKernel.Global.Dto;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices.FinancialRequests
{
    /// <summary>
    /// The helpers called without a declaration here are inherited from WFCommonRequestFunctions:
    /// ValidateClosingRequest, GetEmployeeByUserType, SendSignaturedMail,
    /// SendFirebaseNotificationSig, GetSignatureLink, LogData and SendMailData.
    /// </summary>
    public class PromotionRequestSignaturAppService : WFCommonRequestFunctions, IPromotionRequestSignaturAppService
    {

        private readonly IMapper _mapper;
        private readonly IRazorTemplateEngine _razorTemplateEngine;
        /// <summary>
        /// These hold the same instances the constructor passes to the base class, so both levels
        /// work through one unit of work.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public PromotionRequestSignaturAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _razorTemplateEngine = razorTemplateEngine;
        }

        /// <summary>
        /// Throws a CustomException on the first rule that fails. The order is: the closing check,
        /// then the after-track recipients on the last step, then the comment rules, then the turn
        /// and owner of the signature.
        /// </summary>
        private void ValidateSaveSignature(PromotionRequestSignatureDto dto)
        {

            // Reading .Value requires PromotionRequestCode to be set; a null code throws before
            // any other check runs.
            var request = _unitOfWork.PromotionRequestRepo.GetById(dto.PromotionRequestCode.Value);
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.PromotionRequest);
            // Runs before the other rules, using the request's effect date and the signing user.
            ValidateClosingRequest((int)RequestType.PromotionRequest, request.EffectDate, dto.UserCode);

            if (requestType.SendEmailNotification)
            {
                // The highest step number in the request's signatures marks the final signer. Max
                // throws if the request has no signatures.
                var maxStepNumber = request.PromotionRequestSignatureNavigation.Select(x => x.StepNumber).Max();
                // The step of the signature being saved. When it equals the maximum, this
                // signature closes the track. For example, with steps 1, 2 and 3, signing step 3
                // triggers the recipient check.
                var stepNumber = request.PromotionRequestSignatureNavigation.FirstOrDefault(x => x.PromotionRequestSignatureCode == dto.PromotionRequestSignatureCode).StepNumber;
                if (maxStepNumber == stepNumber && !string.IsNullOrEmpty(request.TrackCodeNavgation.SendEmailAfterTrackToUserTypes))
                {
                    // validate if employee manager can't be null at last user response if Employee_manager added in SendEmailAfterTrackToUserTypes 
                    foreach (var sendEmailEmpType in request.TrackCodeNavgation.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList())
                    {
                        int? employeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(request.EmployeeCode, sendEmailEmpType);
                        // Fails only when no employee resolves for that user type and the track
                        // does not allow skipping the after-track email.
                        if (GetEmployeeByUserType(employeeType, sendEmailEmpType) == null && !request.TrackCodeNavgation.SkippSendEmailAfterTrack)
                        {
                            throw new CustomException(WorkflowCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist);
                        }
                    }
                }
            }
            // An empty comment with Approved 2 is rejected only when the request type makes
            // refusal comments mandatory. An empty comment with Approved 3 is always rejected.
            if (dto.Approved == 2 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (_unitOfWork.WfCommenRepo.CheckSignatureRefusedComentMandatory((int)RequestType.PromotionRequest))
                    throw new CustomException(WorkflowCommonRes.MsgSignatureRefusedComentMandatory);
            }
            else if (dto.Approved == 3 && string.IsNullOrEmpty(dto.SignatureComment))
                throw new CustomException(WorkflowCommonRes.SignatureCommentInverseRequired);
            // The stored signature must still be waiting and must belong to the caller. Taken and
            // NotPendingYourTurn are rejected, and so is a UserCode that differs from
            // dto.UserCode.
            var signatrue = GetSignatureById(dto.PromotionRequestSignatureCode);
            if (signatrue.Turn == (int)Approve.Taken)
                throw new CustomException(WorkflowCommonRes.SignatureActionTaken);
            if (signatrue.Turn == (int)Approve.NotPendingYourTurn)
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingYourTurn);
            if (signatrue.UserCode != dto.UserCode)
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingInThisUser);
        }
        /// <summary>
        /// Returns the next signer's user code from the repository. A value of 0 or less means no
        /// one else must sign, which later decides the push RequestStatus and whether a sending
        /// template is built.
        /// </summary>
        public int SaveSignature(PromotionRequestSignatureDto dto)
        {
            // Copied to the unit of work before any write so the save is logged with the current
            // caller's data. AutoApprovedSignature sets LogData per signature before it calls this
            // method.
            _unitOfWork.LogData = LogData;

            ValidateSaveSignature(dto);
            long SignatureCode = 0;
            // The time string comes from SignatureDate as HH:mm:ss. A null date falls back to
            // DateTime.MinValue, giving "00:00:00".
            dto.SignatureTime = dto.SignatureDate.GetValueOrDefault().ToString("HH:mm:ss");
            dto.SignatureDateHijri = DateUtilities.ConvertDateToHijri(dto.SignatureDate.GetValueOrDefault());
            dto.Turn = 1;
            var mappingObj = _mapper.Map<PromotionRequestSignature>(dto);
            // SignatureCode receives the id of the saved signature; it becomes SignatureId in the
            // push payload.
            var nextUser = _unitOfWork.PromotionRequestSignaturRepo.SaveSignature(mappingObj, RequestType.PromotionRequest, out SignatureCode);
            // The commit comes before the request is reloaded, so the reloaded request and its
            // mapped dto include whatever the repository's save changed.
            _unitOfWork.Commit();

            var request = _unitOfWork.PromotionRequestRepo.GetById(dto.PromotionRequestCode.Value);
            var requestDto = _mapper.Map<PromotionRequestDto>(request);
            // Payroll is synced only after the commit and only when the department approval is
            // Approved.
            SyncPromotionRequestWithPayRoll(requestDto);
            //send mail
            try
            {
                // Everything after the commit sits in a try with an empty catch. A mail or push
                // failure therefore never surfaces to the caller, and the signature stays saved.
                var usersNotifAfterTrack = SendMail(dto, nextUser, requestDto);
                // RequestStatus is 0 while another signer remains, and otherwise the submitted
                // Approved value. For example, nextUser 42 gives 0, and nextUser 0 with Approved 2
                // gives 2.
                var firebaseNotification = new FirebaseNotificationCommenDto
                {
                    RequestType = (int)RequestType.PromotionRequest,
                    NextUserId = nextUser,
                    AddBy = requestDto.CreatedBy,
                    EmployeeCode = requestDto.EmployeeCode,
                    RequestDate = requestDto.EffectDate,
                    UsersNotifAfterTrack = usersNotifAfterTrack,
                    CurrentUserCode = dto.UserCode,
                    NotificationTemplateCode = GetNotificationTemplateForRequest(dto.Approved),
                    FirebaseRequestDataDto = new FirebaseRequestDataDto
                    {
                        RequestId = dto.PromotionRequestCode.Value,
                        SignatureId = SignatureCode,
                        RequestStatus = nextUser > 0 ? (byte)0 : dto.Approved,
                        RequestType = (int)RequestType.PromotionRequest
                    }
                };
                // The notification template codes are settled inside this call; see
                // SendFirebaseNotification.
                SendFirebaseNotification(requestDto, firebaseNotification);
            }
            catch (Exception)
            {
            }
            // The next user is returned even when notification failed.
            return nextUser;
        }
        /// <summary>
        /// Sync Promotion Request With payRoll
        /// </summary>
        private void SyncPromotionRequestWithPayRoll(PromotionRequestDto promotionRequestDto)
        {
            // A request that is not yet department-approved does nothing to payroll.
            if (promotionRequestDto.DepartmentApproval != (int)DepartmentApprovalStatus.Approved)
                return;
            var payRollModel = new RequestsSignatureModel()
            {
                MainType = (int)promotionRequestDto.MainType,
                RequestCode = promotionRequestDto.PromotionRequestCode,
                RequestTypeCode = (int)RequestType.PromotionRequest
            };
            // The request is identified to payroll by its main type, its code and the promotion
            // request type.
            base.SyncWithPayRollRepo(payRollModel);
        }
        private static int GetNotificationTemplateForRequest(byte Approved)
        {
            // Approved 1 maps to the promotion template and 2 to the refused template. Any other
            // value, including 3, maps to the confirm-signature template.
            return Approved == 1 ? (int)FirebaseNotificationTemplates.PromotionRequest : Approved == 2 ? (int)FirebaseNotificationTemplates.PromotionRequestRefused : (int)FirebaseNotificationTemplates.ConfirmSignaturePromotionRequest;
        }
        /// <summary>
        /// userCode is the next signer. Returns the user codes that SendSignaturedMail reports, or
        /// an empty list when sending mail is switched off.
        /// </summary>
        private List<int> SendMail(PromotionRequestSignatureDto dto, int userCode, PromotionRequestDto requestDto)
        {
            var usersNotifAfterTrack = new List<int>();
            if (SendMailData.IsSendMail)
            {
                // The signatory is resolved from the signing user's code as an EmployeeRequester
                // user type. Employee code 0 is passed because the lookup goes by user code here.
                int? employeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)WFUserType.EmployeeRequester, dto.UserCode);
                var employee = GetEmployeeByUserType(employeeType, (int)WFUserType.EmployeeRequester, dto.UserCode);

                var emailTemplateAfterTrack = new EmailTemplateDto();
                // The after-track template is built only once the department decision is final. It
                // uses the track's approved template or its refused template according to that
                // decision.
                if (requestDto.DepartmentApproval != (int)DepartmentApprovalStatus.Pending)
                {
                    int? emailTemplateForRequestAfterTrack = requestDto.DepartmentApproval == (int)DepartmentApprovalStatus.Approved ? requestDto.TrackCodeNavgation.EmailUserTypeAfterTrackTemplateCode : requestDto.TrackCodeNavgation.EmailUserTypeRefusedAfterTrackTemplateCode;
                    // Passing the track's template code makes GetEmailTemplateForRequest replace
                    // the template chosen by approval code.
                    emailTemplateAfterTrack = GetEmailTemplateForRequest(requestDto, dto.Approved, employee, null, emailTemplateForRequestAfterTrack);
                }

                var signatureMailDto = new SignatureMailDto
                {
                    EmployeeId = requestDto.EmployeeCode,
                    RequestCreatedBy = requestDto.CreatedBy,
                    NextUserTrackCode = userCode,
                    UserId = dto.UserCode,
                    RequestId = requestDto.PromotionRequestCode.GetValueOrDefault(),
                    RequestTypeId = (int)RequestType.PromotionRequest,
                    TrackCode = requestDto.TrackCode,
                    Approved = (int)dto.Approved,
                    DepartmentApproval = (int)requestDto.DepartmentApproval,
                    emailTemplate = GetEmailTemplateForRequest(requestDto, dto.Approved, employee, null),
                    emailTemplateAfterTrack = emailTemplateAfterTrack,
                    sendingEmailTemplate = userCode > 0 ? GetEmailTemplateForRequest(requestDto, 0, employee, null) : null

                };
                usersNotifAfterTrack = SendSignaturedMail(signatureMailDto);
            }
            return usersNotifAfterTrack;

        }
        /// <summary>
        /// get request for Promotion grid by user  
        /// </summary>
        /// <param name="searchDto"></param>
        public PagingResult<PromotionRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto searchDto)
        {

            var requestSearchModel = _mapper.Map<RequestSearchModel>(searchDto);
            // Builds grid rows from the user's signatures. Employee, reason and status names
            // follow the current language, and IsInverse is true when an inverse comment exists.
            var dto = _unitOfWork.PromotionRequestSignaturRepo.GetPromotionRequestSignatureByUser(requestSearchModel).Select(p => new PromotionRequestSignatureGridDto
            {
                PromotionRequestCode = p.PromotionRequestCode,
                PromotionRequestSignatureCode = p.PromotionRequestSignatureCode,
                SignatureApprove = p.Approved,
                EmployeeCode = p.WfPromotionRequestCodeNavgation.EmployeeCode,
                EmployeeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WfPromotionRequestCodeNavgation.EmployeesCodeNavgation.ArabicName : p.WfPromotionRequestCodeNavgation.EmployeesCodeNavgation.Name,
                CreationDate = p.WfPromotionRequestCodeNavgation.CreationDate,
                EffectDate = p.WfPromotionRequestCodeNavgation.EffectDate,
                PromotionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WfPromotionRequestCodeNavgation.PromotionReasonsCodeNagation.Arabic_Name : p.WfPromotionRequestCodeNavgation.PromotionReasonsCodeNagation.Name,
                DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WfPromotionRequestCodeNavgation.DepartmentApprovalStatusCodeNavgation.RequestStatusName : p.WfPromotionRequestCodeNavgation.DepartmentApprovalStatusCodeNavgation.RequestStatusNameEn,
                HRApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WfPromotionRequestCodeNavgation.HRApprovalStatusCodeNavgation.RequestStatusName : p.WfPromotionRequestCodeNavgation.HRApprovalStatusCodeNavgation.RequestStatusNameEn,
                SignatureComment = p.SignatureComment,
                DepartmentApproval = p.WfPromotionRequestCodeNavgation.DepartmentApproval,
                MainType = p.WfPromotionRequestCodeNavgation.MainType,
                IsInverse = string.IsNullOrEmpty(p.SignatureCommentInverse) ? false : true,
                StepNumber = p.StepNumber
            }).ToPagingResult(searchDto.PagingRequest);
            // An empty page raises NotExistException instead of returning an empty result.
            if (dto.Count <= 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return dto;
        }
        /// <summary>
        /// Get Request Signature for the current user
        /// </summary>
        /// <param name="permissionRequestSignatureId"></param>
        /// <returns>PromotionRequestSignatureDto object</returns>
        public PromotionRequestSignatureDto GetSignatureById(long permissionRequestSignatureId)
        {
            // Maps the repository entity to a dto. ValidateSaveSignature relies on this to read
            // Turn and UserCode.
            var promotionRequestSignatureModel = _unitOfWork.PromotionRequestSignaturRepo.GetSignatureById(permissionRequestSignatureId);
            return _mapper.Map<PromotionRequestSignatureDto>(promotionRequestSignatureModel);
        }
        ///<inheritdoc/>
        public List<PromotionRequestDto> GetRequestHistory(RequestSearchDto requestSearchDto)
        {

            var requestSearchModel = _mapper.Map<RequestSearchModel>(requestSearchDto);
            // Uses the same repository query as GetRequestHistoryForEmployee; only the projection
            // differs.
            var promotionRequestModel = _unitOfWork.PromotionRequestSignaturRepo.GetRequestHistory(requestSearchModel);
            return _mapper.Map<List<PromotionRequestDto>>(promotionRequestModel);
        }
        ///<inheritdoc/>
        public IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto)
        {

            var requestSearchModel = _mapper.Map<RequestSearchModel>(requestSearchDto);
            var promotionRequestModel = _unitOfWork.PromotionRequestSignaturRepo.GetRequestHistory(requestSearchModel);
            // Projects each request into a light history row; the status name follows the current
            // language.
            return promotionRequestModel.Select(p => new EmployeeRequestHistoryDto
            {
                EmployeeCode = p.EmployeeCode,
                RequestDate = p.CreationDate,
                DepartmentApproval = p.DepartmentApproval,
                DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.DepartmentApprovalStatusCodeNavgation.RequestStatusName : p.DepartmentApprovalStatusCodeNavgation.RequestStatusNameEn,
                EffectDate = p.EffectDate
            }).ToList();
        }
        /// <summary>
        /// emptype is an approval code that picks a base template for the request employee's level
        /// code. An unmatched code leaves an empty EmailTemplateDto. A non-null
        /// afterTrackEmailTemplateCode replaces whichever template was chosen.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForRequest(PromotionRequestDto promotionRequest, byte emptype, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, int? afterTrackEmailTemplateCode = null)
        {
            // The request's employee supplies the level code for the lookup, the name fields and
            // the subject append.
            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(promotionRequest.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage);
            var emailTemplate = new EmailTemplateDto();
            switch (emptype)
            {
                case (byte)Approved.Pending:
                case (byte)Approved.Approved:
                    emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailTemplates.PromotionRequest, employee.LevelCode));
                    break;
                case (byte)Approved.Refused:
                    emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailTemplates.PromotionRequestRefused, employee.LevelCode));
                    break;
                case (byte)Approved.Inverse:
                    emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailTemplates.PromotionRequestReverse, employee.LevelCode));
                    break;
            }
            if (afterTrackEmailTemplateCode != null)
            {
                // The override loads by template code directly, so the level code plays no part
                // here.
                emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplateByCode((int)afterTrackEmailTemplateCode));
            }
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.PromotionRequest);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);

            var templateFields = GetTemplateFields(GetSignatureLink(requestTypeDto, promotionRequest.PromotionRequestCode.GetValueOrDefault()), promotionRequest, signatoryEmployee, receiverUser, employee);

            // The body is always rendered. The message template is rendered only when present,
            // then passed through HTMLStripper so it carries no HTML.
            emailTemplate.Body = _razorTemplateEngine.RazorParse(emailTemplate.Body, templateFields);
            if (!string.IsNullOrEmpty(emailTemplate.MessageTemplate))
            {
                emailTemplate.MessageTemplate = _razorTemplateEngine.RazorParse(emailTemplate.MessageTemplate, templateFields);
                emailTemplate.MessageTemplate = _razorTemplateEngine.HTMLStripper(emailTemplate.MessageTemplate);
            }
            // The subject gets the employee's Arabic or English name appended. Any other append
            // code still adds a space followed by an empty string.
            if (emailTemplate.SubjectAppendCode != null)
            {
                string subjectAppend = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.Arabic_Name:
                        subjectAppend = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.English_Name:
                        subjectAppend = employee.English_Name;
                        break;
                    default:
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + subjectAppend;
            }
            return emailTemplate;
        }

        /// <summary>
        /// A null signatory or receiver becomes empty name fields. The effect date is formatted
        /// yyyy-MM-dd.
        /// </summary>
        private static PromotionRequestFields GetTemplateFields(string signatureLink, PromotionRequestDto promotionRequest, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, EmployeeInfo employee)
        {
            var templateFields = new PromotionRequestFields()
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                PromotionDate = promotionRequest.EffectDate.ToString("yyyy-MM-dd"),
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                SignatureLink = signatureLink
            };
            return templateFields;
        }

        /// <summary>
        /// The first mobile template uses the code set by SaveSignature. When the department
        /// decision is final, the code is overwritten with the approved or refused template and a
        /// second, after-track template is rendered. The overwrite must come first, because the
        /// helper reads NotificationTemplateCode from the same object.
        /// </summary>
        private void SendFirebaseNotification(PromotionRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            firebaseNotification.MobileNotificationTemplate = GetNotificationTemplateForRequest(requestDto, firebaseNotification);
            if (requestDto.DepartmentApproval != (int)DepartmentApprovalStatus.Pending)
            {
                firebaseNotification.NotificationTemplateCode = requestDto.DepartmentApproval == (int)DepartmentApprovalStatus.Approved ? (int)FirebaseNotificationTemplates.DepartmentManagerApprovedPromotionRequest : (int)FirebaseNotificationTemplates.DepartmentManagerRefusedPromotionRequest;

                firebaseNotification.MobileNotificationTemplateAfterTrack = GetNotificationTemplateForRequest(requestDto, firebaseNotification);
            }

            SendFirebaseNotificationSig(firebaseNotification);
        }

        /// <summary>
        /// Named like the static int overload but taking two arguments. It loads the mobile
        /// template by code and request type and renders both the English and Arabic bodies. The
        /// signing user is the signatory and the request's employee supplies the other fields.
        /// </summary>
        private MobileNotificationTemplateDto GetNotificationTemplateForRequest(PromotionRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            int? employeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)WFUserType.EmployeeRequester, firebaseNotification.CurrentUserCode);
            var employee = GetEmployeeByUserType(employeeType, (int)WFUserType.EmployeeRequester, firebaseNotification.CurrentUserCode);

            var requestEmployee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(requestDto.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage);

            var mobileNotification = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType, 0);
            var mobileNotificationTemplateDto = _mapper.Map<MobileNotificationTemplateDto>(mobileNotification);
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.PromotionRequest);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);

            var templateFields = GetTemplateFields(GetSignatureLink(requestTypeDto, requestDto.PromotionRequestCode.GetValueOrDefault()), requestDto, employee, null, requestEmployee);

            mobileNotificationTemplateDto.Body = _razorTemplateEngine.RazorParse(mobileNotificationTemplateDto.Body, templateFields);
            mobileNotificationTemplateDto.Arabic_Body = _razorTemplateEngine.RazorParse(mobileNotificationTemplateDto.Arabic_Body, templateFields);
            return mobileNotificationTemplateDto;
        }

        /// <summary>
        /// Auto approved signature with code
        /// </summary>
        /// <param name="signatureIdz"></param>
        /// <param name="signature"></param>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            foreach (long signatureId in signatureIdz)
            {
                try
                {
                    var signatureEntity = _unitOfWork.PromotionRequestSignaturRepo.GetSignatureById(signatureId);
                    // LogData is replaced before each save so the log entry carries that signature
                    // owner's user code.
                    LogData = HeaderData.CreateAutoApproveRequestLogData(signatureEntity.UserCode, (int)BasicDataAction.AutoApprovePromotionRequest);
                    signatureEntity.SignatureDate = signature.SignatureDate;
                    signatureEntity.SignatureTime = signature.SignatureTime;
                    signatureEntity.SignatureDateHijri = signature.SignatureDateHijri;
                    signatureEntity.Turn = signature.Turn;
                    signatureEntity.Approved = (byte)signature.Approved;
                    signatureEntity.SignatureComment = signature.SignatureComment;

                    var promotionRequestSignatureDto = _mapper.Map<PromotionRequestSignature, PromotionRequestSignatureDto>(signatureEntity);
                    SaveSignature(promotionRequestSignatureDto);
                }
                catch (System.Exception)
                {
                }
            }
        }
    }

}
