/*
 * Records one signer's decision on a casual request, then sends the follow-up emails and mobile
 * push notifications. SaveSignature runs validateSaveSignature, maps the DTO to an entity and lets
 * the signature repository store it. The repository returns the next signer's id, then the unit of
 * work commits and the request is reloaded for SendMail and SendFirebaseNotification. Email and
 * notification text both come from CasualRequestFields, filled by GetTemplateFields and rendered
 * with RazorParse. AutoApprovedSignature feeds stored signatures back through SaveSignature,
 * setting the inherited LogData first, because SaveSignature copies it onto the unit of work.
 */
using AutoMapper;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods.Paging;
using System.Linq.Expressions;
using Models.Workflow.Resource;
using Models.Workflow.RecruitRequests.Dto;
using Models.Workflow;
using Models.Workflow.Resource;
using DAL.Workflow;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using DAL.Workflow.Entities.RecruitRequests;
using BLL.Workflow._IAppServices.RecruitRequests;
using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using Models.Workflow.Enum;
using static Models.Workflow.MobileNotificationEnum;
using bll = Models.Workflow.RecruitRequests.Dto;
using dal = DAL.Workflow.Entities.RecruitRequests;

namespace BLL.Workflow.AppServices.RecruitRequests
{
    /// <summary>
    /// Casual-request signature service; shared workflow helpers such as GetEmployeeByUserType,
    /// SendSignaturedMail and SendFirebaseNotificationSig come from WFCommonRequestFunctions.
    /// </summary>
    public class CasualRequestSignatureAppService : WFCommonRequestFunctions, ICasualRequestSignatureAppService
    {
        /// <summary>
        /// Same mapper instance that the constructor also hands to the base class.
        /// </summary>
        private readonly IMapper _mapper;
        /// <summary>
        /// Same unit of work that the constructor also hands to the base class; repositories and
        /// Commit are reached through it.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public CasualRequestSignatureAppService(IUnitOfWork unitOfWork, IMapper mapper,
            IRazorTemplateEngine razorTemplateEngine): base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Throws a CustomException at the first failed rule, in this order: after-track
        /// recipients, mandatory comment, then whose turn it is. Returns normally only if every
        /// check passes.
        /// </summary>
        private void validateSaveSignature(bll.CasualRequestSignatureDto dto)
        {
            dal.WF_CasualRequest request = _unitOfWork.CasualRequestRepo.GetById(dto.CasualRequestCode);
            int nextUserId;

            // The after-track recipient check runs only when the casual request type has
            // SendEmailNotification set.
            if (_unitOfWork.WfCommenRepo.GetRequestType((byte)SignatureRequestType.CasualRequest).SendEmailNotification)
            {
                // Only the signature at the highest step number triggers the check. For example,
                // with steps 1, 2 and 3, signing step 3 runs it and signing step 2 does not. Max
                // throws InvalidOperationException if the request has no signatures.
                int maxStepNumber = request.WF_CasualRequestSignature.Select(x => x.StepNumber).Max();
                int currentStepNumber = request.WF_CasualRequestSignature.FirstOrDefault(x => x.CasualRequestSignatureCode == dto.CasualRequestSignatureCode).StepNumber;
                if (maxStepNumber == currentStepNumber)
                {
                    if (!string.IsNullOrEmpty(request.WF_Track.SendEmailAfterTrackToUserTypes))
                    {
                        // SendEmailAfterTrackToUserTypes is a comma-separated list of integers
                        // such as "2,5". Each entry goes through int.Parse, so a non-numeric entry
                        // throws FormatException.
                        foreach (int userType in (request.WF_Track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse)).ToList())
                        {
                            nextUserId = GetEmployeeCodeByUserId(request.CreatedBy);
                            // For each configured user type, an employee must exist for the
                            // request creator. Otherwise the save is blocked, unless the track's
                            // SkippSendEmailAfterTrack flag allows going on without one.
                            if (GetEmployeeByUserType(nextUserId, userType) == null && !request.WF_Track.SkippSendEmailAfterTrack)
                            {
                                throw new CustomException(WorkflowCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist);
                            }
                        }
                    }
                }
            }

            // These comment rules apply only when SignatureComment is null or empty. Refused and
            // Approved need a comment only if the request-type setting says so, while Inverse
            // always needs one. Any other status, or any non-empty comment, passes.
            if (dto.Approved == (byte)RequestStatusEnum.Refused && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (_unitOfWork.WfCommenRepo.CheckSignatureRefusedComentMandatory((byte)SignatureRequestType.CasualRequest))
                    throw new CustomException(WorkflowCommonRes.MsgSignatureRefusedComentMandatory);
            }
            else if (dto.Approved == (byte)RequestStatusEnum.Approved && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (_unitOfWork.WfCommenRepo.CheckSignatureApprovedComentMandatory((byte)SignatureRequestType.CasualRequest))
                    throw new CustomException(WorkflowCommonRes.MsgSignatureApprovedComentMandatory);
            }
            else if (dto.Approved == (byte)RequestStatusEnum.Inverse && string.IsNullOrEmpty(dto.SignatureComment))
            {
                throw new CustomException(WorkflowCommonRes.SignatureCommentInverseRequired);
            }

            // The turn check reads the stored signature, not the incoming DTO. It rejects a
            // signature already taken, one not yet pending, or one assigned to a different
            // UserCode than the caller.
            bll.CasualRequestSignatureDto signature = GetSignatureById(dto.CasualRequestSignatureCode);
            if (signature.Turn == (byte)SignatureTurnEnum.SignatureTaken)
                throw new CustomException(WorkflowCommonRes.SignatureActionTaken);
            else if (signature.Turn == (byte)SignatureTurnEnum.SignatureNotPendingTurn)
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingYourTurn);
            else if (signature.UserCode != dto.UserCode)
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingInThisUser);
        }

        /// <summary>
        /// Returns the next signer's id from the repository; main caller-visible result. A value
        /// above zero means another signer is pending, which also sets the notification status to
        /// Drafted. Mail and notifications are sent only after validation passed and the save was
        /// committed.
        /// </summary>
        public int SaveSignature(bll.CasualRequestSignatureDto dto)
        {
            // LogData must hold the acting user's audit data before this call, because the unit of
            // work takes it from here for the save.
            _unitOfWork.LogData = LogData;
            validateSaveSignature(dto);

            // Time is taken from SignatureDate in 24-hour form, so 14:05:09 becomes "14:05:09". A
            // null SignatureDate falls back to the default DateTime, giving "00:00:00" and that
            // date's Hijri form.
            dto.SignatureTime = dto.SignatureDate.GetValueOrDefault().ToString("HH:mm:ss");
            dto.SignatureDateHijri = DateUtilities.ConvertDateToHijri(dto.SignatureDate.GetValueOrDefault());
            // Incoming Turn is always replaced by SignatureTakenNow, so the caller's Turn value
            // never reaches the repository.
            dto.Turn = (byte)SignatureTurnEnum.SignatureTakenNow;

            long SignatureId;

            dal.WF_CasualRequestSignature WFRequestSignature = _mapper.Map<dal.WF_CasualRequestSignature>(dto);
            // Repository saves the signature and reports the new signature id through the out
            // parameter. Returned value is the next signer's id, which drives both the mail and
            // the notification payload.
            int nextUserId = _unitOfWork.CasualRequestSignatureRepo.SaveSignature(WFRequestSignature, RequestType.CasualRequest, out SignatureId);
            _unitOfWork.Commit();

            // Request is reread after Commit so DepartmentApproval and the track data used by
            // SendMail reflect the state after this save.
            dal.WF_CasualRequest entity = _unitOfWork.CasualRequestRepo.GetById(dto.CasualRequestCode);
            bll.CasualRequestDto requestDto = _mapper.Map<bll.CasualRequestDto>(entity);

            //Send Mail
            var usersNotifAfterTrack = SendMail(dto, nextUserId, requestDto);

            // NotificationTemplateCode picked here is used for the first mobile template.
            // SendFirebaseNotification may overwrite it afterwards with an after-track code.
            FirebaseNotificationCommenDto firebaseNotification = new FirebaseNotificationCommenDto
            {
                RequestType = (int)SignatureRequestType.CasualRequest,
                NextUserId = nextUserId,
                AddBy = dto.UserCode,
                CurrentUserCode = dto.UserCode,
                UsersNotifAfterTrack = usersNotifAfterTrack,
                NotificationTemplateCode = GetNotificationTemplateForRequest(dto.Approved),
                FirebaseRequestDataDto = new FirebaseRequestDataDto
                {
                    RequestId = dto.CasualRequestCode,
                    SignatureId = SignatureId,
                    RequestStatus = nextUserId > 0 ? (byte)RequestStatusEnum.Drafted : dto.Approved,
                    RequestType = (byte)SignatureRequestType.CasualRequest
                }
            };

            SendFirebaseNotification(requestDto, firebaseNotification);

            return nextUserId;
        }

        /// <summary>
        /// Approved and Refused have their own templates. Every other status, including Inverse,
        /// falls to the suggestion template.
        /// </summary>
        private int GetNotificationTemplateForRequest(byte Approved)
        {
            if (Approved == (byte)RequestStatusEnum.Approved)
                return (int)MobileNotificationSetting.CasualRequestSignatureApproved;
            else if (Approved == (byte)RequestStatusEnum.Refused)
                return (int)MobileNotificationSetting.CasualRequestSignatureRefused;
            else
                return (int)MobileNotificationSetting.CasualRequestSignatureSuggestion;
        }

        /// <summary>
        /// Returns the users notified after the track, as reported by SendSignaturedMail. Returns
        /// an empty list when SendMailData.IsSendMail is off. The userCode parameter receives the
        /// next signer's id from SaveSignature.
        /// </summary>
        private List<int> SendMail(CasualRequestSignatureDto dto, int userCode, CasualRequestDto requestDto)
        {
            var usersNotifAfterTrack = new List<int>();
            if (SendMailData.IsSendMail)
            {
                // Looks up the signer's employee record so templates can fill the signatory name
                // fields.
                int? SignatoryUserCode = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (byte)UserType.Employee, dto.UserCode);
                var SignatoryEmployeeDto = GetEmployeeByUserType(SignatoryUserCode, (byte)UserType.Employee, dto.UserCode);

                EmailTemplateDto emailTemplateAfterTrack = new EmailTemplateDto();
                // An OptionalTrack request gets no after-track template and keeps an empty
                // EmailTemplateDto. Otherwise an approved department decision uses the track's
                // approved template code, and any other decision uses the refused one.
                if (requestDto.DepartmentApproval != (byte)RequestStatusEnum.OptionalTrack)
                {
                    var afterTrackEmailTemplateCode = (requestDto.DepartmentApproval == (byte)RequestStatusEnum.Approved) ?
                         requestDto.WF_Track.EmailUserTypeAfterTrackTemplateCode : requestDto.WF_Track.EmailUserTypeRefusedAfterTrackTemplateCode;

                    emailTemplateAfterTrack = GetEmailTemplateForRequest(requestDto, dto.Approved, SignatoryEmployeeDto, null, afterTrackEmailTemplateCode);
                }

                var templateDto = new SignatureMailDto
                {
                    RequestCreatedBy = requestDto.CreatedBy,
                    RequestId = requestDto.CasualRequestCode.GetValueOrDefault(),
                    RequestTypeId = (int)SignatureRequestType.CasualRequest,
                    TrackCode = requestDto.TrackCode,
                    NextUserTrackCode = userCode,
                    UserId = dto.UserCode,
                    Approved = dto.Approved,
                    DepartmentApproval = (byte)requestDto.DepartmentApproval,
                    emailTemplateAfterTrack = emailTemplateAfterTrack,
                    emailTemplate = GetEmailTemplateForRequest(requestDto, dto.Approved, SignatoryEmployeeDto, null),
                    sendingEmailTemplate = userCode > 0 ? GetEmailTemplateForRequest(requestDto, (byte)RequestStatusEnum.Sending, SignatoryEmployeeDto, null) : null

                };

                usersNotifAfterTrack = SendSignaturedMail(templateDto);
            }
            return usersNotifAfterTrack;
        }

        /// <summary>
        /// Projects each matching signature into a grid row and pages it with the request's
        /// PagingRequest. Status names are Arabic or English depending on the current application
        /// language. IsInverse is true when SignatureCommentInverse has text.
        /// </summary>
        public PagingResult<bll.CasualRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto searchDto)
        {
            RequestSearchModel searchModel = _mapper.Map<RequestSearchModel>(searchDto);
            var result = _unitOfWork.CasualRequestSignatureRepo.GetCasualRequestsByUser(searchModel).Select(p => new bll.CasualRequestSignatureGridDto
            {
                CasualRequestCode = p.CasualRequestCode,
                CasualRequestSignatureCode = p.CasualRequestSignatureCode,
                SignatureApprove = p.Approved,
                EventDateFrom = p.WF_CasualRequest.EventDateFrom,
                EventDateTo = p.WF_CasualRequest.EventDateTo,
                EventLocation = p.WF_CasualRequest.EventLocation,
                AttendeesCount = p.WF_CasualRequest.AttendeesCount,
                CreationDate = p.WF_CasualRequest.CreationDate,
                DepartmentApprovalName = (byte)ApplicationContext.AppConfiguration.CurrentLanguage == (byte)LanguageTypeEnum.Arabic ?
                                  p.WF_CasualRequest.DepartmentApprovalStatus.RequestStatusName : p.WF_CasualRequest.DepartmentApprovalStatus.RequestStatusNameEn,
                HRApprovalName = (byte)ApplicationContext.AppConfiguration.CurrentLanguage == (byte)LanguageTypeEnum.Arabic ?
                                  p.WF_CasualRequest.HRApprovalStatus.RequestStatusName : p.WF_CasualRequest.HRApprovalStatus.RequestStatusNameEn,
                SignatureComment = p.SignatureComment,
                MainType = p.WF_CasualRequest.MainType,
                DepartmentApproval = p.WF_CasualRequest.DepartmentApproval,
                StepNumber = p.StepNumber,
                IsInverse = string.IsNullOrEmpty(p.SignatureCommentInverse) ? false : true,
            }).ToPagingResult(searchDto.PagingRequest);
            // Throws NotExistException when result.Count is zero, rather than returning an empty
            // page.
            return result.Count > 0 ? result : throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
        }
        /// <summary>
        /// Maps the repository's signature entity to a DTO. validateSaveSignature uses this to read
        /// the stored turn and owner.
        /// </summary>
        public bll.CasualRequestSignatureDto GetSignatureById(long CasualRequestSignatureCode)
        {
            return _mapper.Map<bll.CasualRequestSignatureDto>(_unitOfWork.CasualRequestSignatureRepo.GetSignatureById(CasualRequestSignatureCode));
        }

        #region Email And Mobile Notification deps

        /// <summary>
        /// Builds a rendered email template. Callers pass a request status in emptype, which is
        /// matched against the SignatoryEmployeeEnum cases. Any non-matching value falls to the
        /// general casual-request template. Templates are looked up by the creator's level code,
        /// with a null level treated as 0.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForRequest(CasualRequestDto casualRequestDto, byte emptype, EmployeeDto signatoryEmployee, EmployeeDto receiverUser
            , int? afterTrackEmailTemplateCode = null)
        {
            // CreatorUser.EmployeeCode must have a value here; .Value throws
            // InvalidOperationException when it is null.
            EmployeeInfo requestCreatorInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(casualRequestDto.CreatorUser.EmployeeCode.Value,
                                                                                        ApplicationContext.AppConfiguration.CurrentLanguage);
            EmailTemplateDto emailTemplateForRequest = new EmailTemplateDto();
            switch (emptype)
            {
                case (byte)SignatoryEmployeeEnum.DirectManager:
                    emailTemplateForRequest = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailTemplateSetting.CasualRequestSignatureDirectManager, requestCreatorInfo.LevelCode.GetValueOrDefault()));
                    break;

                case (byte)SignatoryEmployeeEnum.CurrentManager:
                    emailTemplateForRequest = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailTemplateSetting.CasualRequestSignatureCurrentManager, requestCreatorInfo.LevelCode.GetValueOrDefault()));
                    break;

                default:
                    emailTemplateForRequest = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailTemplateSetting.CasualRequestSignature, requestCreatorInfo.LevelCode.GetValueOrDefault()));
                    break;
            }

            //get track email template
            if (afterTrackEmailTemplateCode.HasValue)
            {
                // A given after-track code replaces the level-based template chosen above, even
                // though that lookup has already run.
                emailTemplateForRequest = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplateByCode(afterTrackEmailTemplateCode.GetValueOrDefault()));
            }

            DAL.Workflow.Entities.WfRequestType requestType = _unitOfWork.WfCommenRepo.GetRequestType((byte)SignatureRequestType.CasualRequest);
            WfRequestTypeDto WfRequestType = _mapper.Map<WfRequestTypeDto>(requestType);

            // Link and field values come from the reloaded request. The signatory may be null, and
            // the receiver is always passed as null by the callers in this class; both then render
            // as empty strings.
            CasualRequestFields templateFields = GetTemplateFields(GetSignatureLink(WfRequestType, casualRequestDto.CasualRequestCode.GetValueOrDefault()),
                casualRequestDto, signatoryEmployee, receiverUser);

            // Body is always rendered. MessageTemplate is rendered only when it has content, then
            // stripped of HTML for a plain-text message.
            emailTemplateForRequest.Body = emailTemplateForRequest.Body.RazorParse(templateFields);
            if (!string.IsNullOrEmpty(emailTemplateForRequest.MessageTemplate))
            {
                emailTemplateForRequest.MessageTemplate = emailTemplateForRequest.MessageTemplate.RazorParse(templateFields);
                emailTemplateForRequest.MessageTemplate = emailTemplateForRequest.MessageTemplate.HTMLStripper();
            }
            // When SubjectAppendCode is set, the creator's Arabic or English name is added to the
            // subject. Any other code leaves SubjectAppend empty, so only a trailing space is
            // added.
            if (emailTemplateForRequest.SubjectAppendCode != null)
            {
                string SubjectAppend = string.Empty;
                switch ((SubjectAppendItems)emailTemplateForRequest.SubjectAppendCode)
                {
                    case SubjectAppendItems.LoginArabicName:
                        SubjectAppend = (requestCreatorInfo.Arabic_Name);
                        break;

                    case SubjectAppendItems.LoginEnglishName:
                        SubjectAppend = (requestCreatorInfo.English_Name);
                        break;
                }
                emailTemplateForRequest.Subject += " " + SubjectAppend;
            }
            return emailTemplateForRequest;
        }

        /// <summary>
        /// Dates use the yyyy-MM-dd format. A null EventDateTo becomes the default DateTime. A null
        /// signatory or receiver gives empty name strings instead of failing.
        /// </summary>
        private static CasualRequestFields GetTemplateFields(string signatureLink, CasualRequestDto casualRequest, EmployeeDto signatoryEmployee, EmployeeDto receiverUser)
        {
            CasualRequestFields TemplateFields = new CasualRequestFields
            {
                EventDateFrom = casualRequest.EventDateFrom.ToString("yyyy-MM-dd"),
                EventDateTo = casualRequest.EventDateTo.GetValueOrDefault().ToString("yyyy-MM-dd"),
                EventLocation = casualRequest.EventLocation,
                AttendeesCount = casualRequest.AttendeesCount.ToString(),
                Comment = casualRequest.Comment,
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,
                SignatureLink = signatureLink
            };
            return TemplateFields;
        }


        /// <summary>
        /// Order matters here. The first template is built from the NotificationTemplateCode set in
        /// SaveSignature before this method overwrites that code with the after-track one. The
        /// after-track template is built only when DepartmentApproval is not OptionalTrack.
        /// </summary>
        private void SendFirebaseNotification(CasualRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            firebaseNotification.MobileNotificationTemplate = GetNotificationTemplateForRequest(requestDto, firebaseNotification);

            if (requestDto.DepartmentApproval != (byte)RequestStatusEnum.OptionalTrack)
            {
                firebaseNotification.NotificationTemplateCode = requestDto.DepartmentApproval == (byte)RequestStatusEnum.Approved ?
                    (int)MobileNotificationSetting.CasualRequestAfterTrack : (int)MobileNotificationSetting.CasualRequestRefusedAfterTrack;
                firebaseNotification.MobileNotificationTemplateAfterTrack = GetNotificationTemplateForRequest(requestDto, firebaseNotification);
            }

            SendFirebaseNotificationSig(firebaseNotification);
        }

        /// <summary>
        /// Loads the mobile template for the current NotificationTemplateCode and request type. It
        /// fills the fields using the signer from CurrentUserCode as signatory and renders both the
        /// English and Arabic bodies.
        /// </summary>
        private MobileNotificationTemplateDto GetNotificationTemplateForRequest(CasualRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            int? SignatoryUserCode = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (byte)UserType.Employee, firebaseNotification.CurrentUserCode);
            var SignatoryEmployeeDto = GetEmployeeByUserType(SignatoryUserCode, (byte)UserType.Employee, firebaseNotification.CurrentUserCode);

            // The creator is looked up here by CreatedBy, while the email path uses
            // CreatorUser.EmployeeCode.
            EmployeeInfo requestCreatorInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(requestDto.CreatedBy,
                                                                                        ApplicationContext.AppConfiguration.CurrentLanguage);
            DAL.Workflow.Entities.MobileNotificationTemplate notificationTemplateForRequest = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest
                (firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            MobileNotificationTemplateDto requestNotificationTemplateDto = _mapper.Map<MobileNotificationTemplateDto>(notificationTemplateForRequest);

            DAL.Workflow.Entities.WfRequestType requestType = _unitOfWork.WfCommenRepo.GetRequestType((byte)SignatureRequestType.CasualRequest);
            WfRequestTypeDto WfRequestType = _mapper.Map<WfRequestTypeDto>(requestType);

            var templateBodyData = GetTemplateFields(GetSignatureLink(WfRequestType, requestDto.CasualRequestCode.GetValueOrDefault()),
                                                     requestDto, SignatoryEmployeeDto, null);
            requestNotificationTemplateDto.Body = requestNotificationTemplateDto.Body.RazorParse(templateBodyData);
            requestNotificationTemplateDto.Arabic_Body = requestNotificationTemplateDto.Arabic_Body.RazorParse(templateBodyData);
            return requestNotificationTemplateDto;
        }

        #endregion


        /// <summary>
        /// Handles each id on its own. An exception from loading, mapping or SaveSignature is
        /// caught and the loop moves to the next id, so one failure does not stop the rest. The
        /// method returns nothing and reports no failures.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, Models.Workflow.General.RequestSignature signature)
        {
            foreach (var id in signatureIdz)
            {
                try
                {
                    //make signature for user , id of userCode that send with approve auto service 
                    var WF_CasualRequestSignature = _unitOfWork.CasualRequestSignatureRepo.GetSignatureById(id);
                    // LogData is set for the signature's own user before SaveSignature, which
                    // copies it onto the unit of work. Each auto-approval is therefore logged
                    // under that user with the AutoApproveSignature action.
                    LogData = HeaderData.CreateAutoApproveRequestLogData(WF_CasualRequestSignature.UserCode, (int)AppActions.AutoApproveSignature);

                    // Shared signature values are copied onto each entity. SaveSignature later
                    // recomputes SignatureTime and SignatureDateHijri from SignatureDate and sets
                    // Turn to SignatureTakenNow, so only date, Approved and comment carry through
                    // unchanged.
                    WF_CasualRequestSignature.SignatureDate = signature.SignatureDate;
                    WF_CasualRequestSignature.SignatureTime = signature.SignatureTime;
                    WF_CasualRequestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                    WF_CasualRequestSignature.Turn = signature.Turn;
                    WF_CasualRequestSignature.Approved = signature.Approved;
                    WF_CasualRequestSignature.SignatureComment = signature.SignatureComment;


                    // Full validation runs on the mapped DTO inside SaveSignature. A signature
                    // that is not pending or is already taken throws there and is skipped by the
                    // catch below.
                    var signatureDto = _mapper.Map<dal.WF_CasualRequestSignature, bll.CasualRequestSignatureDto>(WF_CasualRequestSignature);
                    SaveSignature(signatureDto);
                }
                catch (Exception)
                {

                }
            }

        }
    }
}
