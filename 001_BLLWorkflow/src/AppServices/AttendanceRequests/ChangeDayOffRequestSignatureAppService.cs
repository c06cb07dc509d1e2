/*
 * Manages signatures on change-days-off requests: it reads request history and the signatures
 * waiting for a user, and records a signature decision. Saving a signature validates it against
 * comment rules, turn, owner and after-track recipients. It then writes the signature through the
 * repository, sends the signature emails, commits the unit of work, and only after the commit
 * sends a Firebase notification. Email and mobile texts come from stored templates rendered by the
 * razor engine with the same field set. Auto-approval runs each listed signature through the same
 * save path. All steps share one unit of work, one mapper and the LogData that is set before each
 * save.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AttendanceRrequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.AttendanceRequests.Dto;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.General;
using Models.Workflow.Resource;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Principal;

namespace BLL.Workflow.AppServices.AttendanceRequests
{
    /// <summary>
    /// Besides its interfaces, the class relies on base members: LogData, SendMailData,
    /// GetEmployeeByUserType, GetSignatureLink, SendSignaturedMail, SendFirebaseNotificationSig and
    /// _razorTemplateEngine.
    /// </summary>
    public class ChangeDayOffRequestSignatureAppService : WFCommonRequestFunctions, IChangeDayOffRequestSignatureAppService, ILogData, ISendMailData
    {

        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// The unit of work and mapper go to the base class, and this class also keeps its own
        /// references to them, so both layers use the same instances.
        /// </summary>
        public ChangeDayOffRequestSignatureAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public List<ChangeDayoffRequestSignatureDto> GetRequestHistory(RequestSearchDto requestSearchDto)
        {
            RequestSearchModel search = _mapper.Map<RequestSearchModel>(requestSearchDto);
            return _mapper.Map<List<ChangeDayoffRequestSignatureDto>>(_unitOfWork.ChangeDayOffRequestSignatureRepo.GetRequestHistory(search));
        }

        /// <summary>
        /// Unlike GetRequestHistory, this projects each request by hand. The status name is the
        /// Arabic or the English one, depending on the current application language.
        /// </summary>
        public IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto)
        {
            RequestSearchModel search = _mapper.Map<RequestSearchModel>(requestSearchDto);
            return _unitOfWork.ChangeDayOffRequestSignatureRepo.GetRequestHistory(search).Select(p => new EmployeeRequestHistoryDto
            {
                EmployeeCode = p.EmployeeId,
                RequestDate = p.RequestDate,
                DepartmentApproval = p.DepartmentApproval,
                DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn
            }).ToList();
        }

        #region Signature

        /// <summary>
        /// Each signature row is flattened with its parent request. HaveAnyApproval is true when
        /// Approved is nonzero. IsInverse is true when SignatureCommentInverse is non-empty.
        /// Employee and status names follow the current language.
        /// </summary>
        public List<ChangeDayoffRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto search)
        {
            RequestSearchModel requestSearchModel = _mapper.Map<RequestSearchModel>(search);
            return _unitOfWork.ChangeDayOffRequestSignatureRepo.GetChangeDayoffRequestSignatureByUser(requestSearchModel).Select(
                p => new ChangeDayoffRequestSignatureGridDto()
                {
                    ChangeDayoffRequestId = p.ChangeDayoffRequestId,
                    EmployeeId = p.WF_ChangeDayoffRequest.EmployeeId,
                    EmployeeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WF_ChangeDayoffRequest.Employees.ArabicName : p.WF_ChangeDayoffRequest.Employees.Name,
                    DepartmentApproval = p.WF_ChangeDayoffRequest.DepartmentApproval,
                    DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WF_ChangeDayoffRequest.WF_RequestStatus.RequestStatusName : p.WF_ChangeDayoffRequest.WF_RequestStatus.RequestStatusNameEn,
                    RecordAddDate = p.WF_ChangeDayoffRequest.RecordAddDate,
                    RequestDate = p.WF_ChangeDayoffRequest.RequestDate,
                    Notes = p.WF_ChangeDayoffRequest.Notes,
                    HaveAnyApproval = p.Approved != 0,
                    SignatureApprove = p.Approved,
                    ChangeDayoffRequestSignatureId = p.ChangeDayoffRequestSignatureId,
                    Comment = p.SignatureComment,
                    StepNumber = p.StepNumber,
                    IsInverse = string.IsNullOrEmpty(p.SignatureCommentInverse) == true ? false : true,
                    MainType = p.WF_ChangeDayoffRequest.MainType

                }).ToList();
        }

        public ChangeDayoffRequestSignatureDto GetSignatureById(long changeDayOffSignatureId)
        {
            return _mapper.Map<ChangeDayoffRequestSignatureDto>(_unitOfWork.ChangeDayOffRequestSignatureRepo.GetSignatureById(changeDayOffSignatureId));
        }

        /// <summary>
        /// Returns the user code of the next signatory that the repository reports; if that code is
        /// zero, NotificationStatus falls back to the decision. Every step runs in one call:
        /// validation, save, mail, Commit, then Firebase. If any check throws, nothing is saved.
        /// </summary>
        public int SaveSignature(ChangeDayoffRequestSignatureDto dto)
        {
            // LogData is handed to the unit of work before validation and the repository write, so
            // the save carries the caller's log context.
            _unitOfWork.LogData = LogData;
            validateSaveSignature(dto);
            // The time string and the Hijri date both come from SignatureDate. A null date becomes
            // DateTime.MinValue, which gives "00:00:00". A date at 14:05:09 gives "14:05:09". Any
            // values the caller supplies for these fields are overwritten.
            dto.SignatureTime = dto.SignatureDate.GetValueOrDefault().ToString("HH:mm:ss");
            dto.SignatureDateHijri = DateUtilities.ConvertDateToHijri(dto.SignatureDate.GetValueOrDefault(), 0);
            dto.Turn = 1;
            long currentSignatureId = 0;
            var signature = _mapper.Map<WF_ChangeDayoffRequestSignature>(dto);
            // The repository returns the next signatory's user code and, through the out
            // parameter, the id of the signature it saved. That id is used later for the step
            // number and the notification payload.
            var newUserCode = _unitOfWork.ChangeDayOffRequestSignatureRepo.SaveSignature(signature, RequestType.ChangeDaysOff, out currentSignatureId);

            // The request is read back after the repository save and before Commit. Its mapped
            // form feeds both the email and the Firebase templates.
            var Request = _unitOfWork.ChangeDayOffRequestRepo.GetByIdAsQueryable(dto.ChangeDayoffRequestId).FirstOrDefault();
            var request = _mapper.Map<ChangeDayoffRequestDto>(Request);

            // The mails are prepared and sent before Commit. The list of users notified after the
            // track is returned so the Firebase payload can reuse it.
            var UsersNotifAfterTrack = SendMail(dto, newUserCode, request);
            _unitOfWork.Commit();

            // The step number is read only after Commit, using the id from the save.
            int stepNumberNotification = _unitOfWork.ChangeDayOffRequestSignatureRepo.GetSignatureStepNumber(currentSignatureId);
            // RequestStatus is 0 while another signatory is pending (newUserCode > 0); otherwise
            // it carries this decision. For example, if the next user code is 0 and the decision
            // is refused, the status sent is the refused value.
            var firebaseNotification = new FirebaseNotificationCommenDto
            {
                RequestType = (int)RequestType.ChangeDaysOff,
                NextUserId = newUserCode,
                AddBy = Request.RecordAddBy,
                EmployeeCode = Request.EmployeeId,
                RequestDate = Request.RecordAddDate,
                CurrentUserCode = dto.UserId,
                NotificationTemplateCode = GetNotificationTemplateForRequest(dto.Approved),
                UsersNotifAfterTrack = UsersNotifAfterTrack,
                FirebaseRequestDataDto = new FirebaseRequestDataDto
                {
                    RequestId = dto.ChangeDayoffRequestId,
                    SignatureId = currentSignatureId,
                    StepNumber = stepNumberNotification,
                    RequestStatus = newUserCode > 0 ? (byte)0 : dto.Approved,
                    RequestType = (int)RequestType.ChangeDaysOff
                }
            };
            // Send Notification From Request
            SendFirebaseNotification(request, firebaseNotification);
            return newUserCode;
        }

        /// <summary>
        /// Throws CustomException on the first rule broken, so the order of checks decides which
        /// message the user sees.
        /// </summary>
        private void validateSaveSignature(ChangeDayoffRequestSignatureDto dto)
        {
            // The after-track check runs only when the request type sends email notifications and
            // the signature being saved has the highest step number on the request. In that case
            // every user type listed in the track must resolve to an employee, unless
            // SkippSendEmailAfterTrack is set.
            var request = _unitOfWork.ChangeDayOffRequestRepo.GetById(dto.ChangeDayoffRequestId);

            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.ChangeDaysOff);
            if (requestType.SendEmailNotification == true)
            {
                // Max throws if the request has no signatures. FirstOrDefault expects the dto's
                // signature id to belong to this request.
                var maxStepNumber = request.ChangeDayoffRequestSignatureCodeNavigation.Select(x => x.StepNumber).Max();
                var signatureStepNumber = request.ChangeDayoffRequestSignatureCodeNavigation.
                    FirstOrDefault(x => x.ChangeDayoffRequestSignatureId == dto.ChangeDayoffRequestSignatureId).StepNumber;

                if (maxStepNumber == signatureStepNumber && !string.IsNullOrEmpty(request.WF_Track.SendEmailAfterTrackToUserTypes))
                {
                    // The track stores the user types as comma-separated integers, for example
                    // "3,5". int.Parse throws on any entry that is not a number.
                    var userTypeAfterTrack = request.WF_Track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                    foreach (var userType in userTypeAfterTrack)
                    {
                        var employeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(request.EmployeeId, userType);
                        if (GetEmployeeByUserType(employeeType, userType) == null && request.WF_Track.SkippSendEmailAfterTrack == false)
                            throw new CustomException(WorkflowCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist);
                    }

                }
            }

            // A refusal without a comment fails only when the request type makes refusal comments
            // mandatory. An approval without a comment is checked against the separate approval
            // setting. An inverse decision always needs a comment, whatever the settings.
            if (dto.Approved == (byte)SignatureActionStatus.refused && string.IsNullOrEmpty(dto.SignatureComment) == true && _unitOfWork.WfCommenRepo.CheckSignatureRefusedComentMandatory((int)RequestType.ChangeDaysOff) == true)
                throw new CustomException(WorkflowCommonRes.MsgSignatureRefusedComentMandatory);

            if (dto.Approved == (byte)SignatureActionStatus.approved && string.IsNullOrEmpty(dto.SignatureComment) == true)
            {
                if (_unitOfWork.WfCommenRepo.CheckSignatureApprovedComentMandatory((int)RequestType.ChangeDaysOff) == true)
                    throw new CustomException(WorkflowCommonRes.MsgSignatureApprovedComentMandatory);
            }
            else
            {
                if (dto.Approved == (byte)SignatureActionStatus.Inverse && string.IsNullOrEmpty(dto.SignatureComment) == true)
                {
                    throw new CustomException(WorkflowCommonRes.SignatureCommentInverseRequired);
                }
            }
            // These checks use the stored signature, not the dto. The signature must still be
            // pending for this user, and its stored UserId must match the caller's, otherwise the
            // decision is rejected.
            var dbData = GetSignatureById(dto.ChangeDayoffRequestSignatureId);
            if (dbData.Turn == (byte)SignatureTurnStatus.ActionTaken)
            {
                throw new CustomException(WorkflowCommonRes.SignatureActionTaken);
            }
            if (dbData.Turn == (byte)SignatureTurnStatus.NotYourTurn)
            {
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingYourTurn);
            }
            if (dbData.UserId != dto.UserId)
            {
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingInThisUser);
            }
        }
        #endregion

        #region Firebase Notification

        /// <summary>
        /// Maps the decision to a notification template code: approved gives 66, refused gives 67,
        /// and any other value, such as pending or inverse, gives 65.
        /// </summary>
        private int GetNotificationTemplateForRequest(byte Approved)
        {
            if (Approved == (byte)SignatureActionStatus.approved)
                return 66;
            else if (Approved == (byte)SignatureActionStatus.refused)
                return 67;
            else
                return 65;
        }

        /// <summary>
        /// The order matters. The overload reads NotificationTemplateCode from the dto, so the main
        /// mobile template has to be built from the code SaveSignature set before that code is
        /// replaced for the after-track template.
        /// </summary>
        private void SendFirebaseNotification(ChangeDayoffRequestDto request, FirebaseNotificationCommenDto firebaseNotification)
        {
            firebaseNotification.MobileNotificationTemplate = GetNotificationTemplateForRequest(request, firebaseNotification);
            if (request.DepartmentApproval != 0)
            {
                // A DepartmentApproval of 1 selects 209, and any other nonzero value selects 263.
                firebaseNotification.NotificationTemplateCode = request.DepartmentApproval == 1 ? 209 : 263;
                firebaseNotification.MobileNotificationTemplateAfterTrack = GetNotificationTemplateForRequest(request, firebaseNotification);
            }

            SendFirebaseNotificationSig(firebaseNotification);
        }

        /// <summary>
        /// The signatory is looked up as the HR-type employee for the current user, and the field
        /// data comes from the requesting employee. The template is chosen by code and request
        /// type, and both the Body and Arabic_Body are rendered. The receiver is null, so the
        /// receiver name fields are empty.
        /// </summary>
        private MobileNotificationTemplateDto GetNotificationTemplateForRequest(ChangeDayoffRequestDto request, FirebaseNotificationCommenDto firebaseNotification)
        {
            var employeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)BusinessType.HR, firebaseNotification.CurrentUserCode);
            var employee = GetEmployeeByUserType(employeeType, (int)BusinessType.HR, firebaseNotification.CurrentUserCode);

            var employeeInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo((int)request.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage);
            var notificationTemplate = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            var mobileNotificationTemplateDto = _mapper.Map<MobileNotificationTemplateDto>(notificationTemplate);

            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.ChangeDaysOff);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);
            var signatureLink = GetSignatureLink(requestTypeDto, request.ChangeDayoffRequestId.GetValueOrDefault());

            var templateFields = GetTemplateFields(signatureLink, request, employee, null, employeeInfo);
            mobileNotificationTemplateDto.Body = _razorTemplateEngine.RazorParse(mobileNotificationTemplateDto.Body, templateFields);
            mobileNotificationTemplateDto.Arabic_Body = _razorTemplateEngine.RazorParse(mobileNotificationTemplateDto.Arabic_Body, templateFields);
            
            return mobileNotificationTemplateDto;
        }

        /// <summary>
        /// Request details come from the employee info, which must not be null. A null signatory or
        /// receiver yields empty strings rather than nulls, so templates can reference those fields
        /// safely.
        /// </summary>
        private static ChangeDayOffRequestFields GetTemplateFields(string signatureLink, ChangeDayoffRequestDto request, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, EmployeeInfo employee)
        {
            var fields = new ChangeDayOffRequestFields
            {
                //Request Info
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,
                EmployeeCode = employee.EmployeeCode.ToString()
            };

            fields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            fields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;
            fields.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;
            fields.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;
            fields.SignatureLink = signatureLink;

            return fields;
        }
        #endregion

        #region  Email
        /// <summary>
        /// Returns an empty list when mail sending is off, so the Firebase step still gets a list.
        /// </summary>
        private List<int> SendMail(ChangeDayoffRequestSignatureDto dto, int userCode, ChangeDayoffRequestDto requestDto)
        {
            var UsersNotifAfterTrack = new List<int>();
            if (SendMailData.IsSendMail)
            {
                var employeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)BusinessType.HR, dto.UserId);
                var employee = GetEmployeeByUserType(employeeType, (int)BusinessType.HR, dto.UserId);
                EmailTemplateDto templateAfterTrack = new EmailTemplateDto();
                // The after-track template is built only when the request has a department
                // decision. A DepartmentApproval of 1 takes the track's after-track template code,
                // and any other nonzero value takes the refused after-track code. Otherwise an
                // empty template DTO is sent.
                if (requestDto.DepartmentApproval != 0)
                {
                    var emptype = requestDto.DepartmentApproval == 1 ? requestDto.WF_Track.EmailUserTypeAfterTrackTemplateCode : requestDto.WF_Track.EmailUserTypeRefusedAfterTrackTemplateCode;
                    templateAfterTrack = GetEmailTemplateForRequest(requestDto, dto.Approved, employee, null, emptype);
                }
                // The sending template for the next signatory is built with the Pending status,
                // and only when a next user exists (userCode > 0); otherwise it is null.
                var mailDto = new SignatureMailDto
                {
                    EmployeeId = requestDto.Employees.EmployeeCode,
                    RequestCreatedBy = requestDto.RecordAddBy,
                    NextUserTrackCode = userCode,
                    UserId = dto.UserId,
                    RequestId = requestDto.ChangeDayoffRequestId.GetValueOrDefault(),
                    RequestTypeId = (int)DAL.Workflow.RequestType.ChangeDaysOff,
                    TrackCode = requestDto.TrackCode,
                    Approved = dto.Approved,
                    DepartmentApproval = requestDto.DepartmentApproval,
                    emailTemplate = GetEmailTemplateForRequest(requestDto, dto.Approved, employee, null),
                    sendingEmailTemplate = userCode > 0 ? GetEmailTemplateForRequest(requestDto, (byte)SignatureActionStatus.Pending, employee, null) : null,
                    emailTemplateAfterTrack = templateAfterTrack,

                };
                UsersNotifAfterTrack = SendSignaturedMail(mailDto);
            }

            return UsersNotifAfterTrack;
        }

        /// <summary>
        /// The parameter named emptype holds the signature status and chooses the notification
        /// type. The template lookup is keyed by the employee's level code, with null treated as 0.
        /// A status that matches no case leaves an empty template.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForRequest(
            ChangeDayoffRequestDto Request, byte emptype,
            EmployeeDto signatoryEmployee, EmployeeDto receiverUser, int? templateAfterTrack = null)
        {
            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo((int)Request.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage);
            var emailTemplateDto = new EmailTemplateDto();

            switch (emptype)
            {
                case (byte)SignatureActionStatus.Pending:
                // Pending and Inverse share the template for requests that are waiting for
                // approval.
                case (byte)SignatureActionStatus.Inverse:
                    emailTemplateDto = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)NotificationTypes.signatoryRequestForApprovel, employee.LevelCode.GetValueOrDefault()));
                    break;
                case (byte)SignatureActionStatus.approved:
                    emailTemplateDto = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)NotificationTypes.signatoryRequestApproved, employee.LevelCode.GetValueOrDefault()));
                    break;
                case (byte)SignatureActionStatus.refused:
                    emailTemplateDto = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)NotificationTypes.signatoryRequestRefused, employee.LevelCode.GetValueOrDefault()));
                    break;
            }

            // When a track template code is given, it replaces whatever the switch picked;
            // SendMail uses this for the after-track mail.
            if (templateAfterTrack.HasValue)
                emailTemplateDto = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplateByCode(templateAfterTrack.GetValueOrDefault()));


            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.ChangeDaysOff);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);
            var templateFields = GetTemplateFields(GetSignatureLink(requestTypeDto, Request.ChangeDayoffRequestId.GetValueOrDefault()), Request, signatoryEmployee, receiverUser, employee);

            emailTemplateDto.Body = _razorTemplateEngine.RazorParse(emailTemplateDto.Body, templateFields);
            // MessageTemplate is rendered and then stripped of HTML only when it is non-empty.
            // Body is always rendered.
            if (!string.IsNullOrEmpty(emailTemplateDto.MessageTemplate))
            {
                emailTemplateDto.MessageTemplate = _razorTemplateEngine.RazorParse(emailTemplateDto.MessageTemplate, templateFields);
                emailTemplateDto.MessageTemplate = _razorTemplateEngine.HTMLStripper(emailTemplateDto.MessageTemplate);
            }

            // An EmployeeName code appends the Arabic name and an EmployeeNameEnglish code appends
            // the English one. For example, the subject "Request" with EmployeeNameEnglish and the
            // name "Sample" becomes "Request Sample". Any other code appends only a space.
            if (emailTemplateDto.SubjectAppendCode != null)
            {
                string subAppend = string.Empty;
                switch ((SubjectAppendItems)emailTemplateDto.SubjectAppendCode)
                {
                    case SubjectAppendItems.EmployeeName: subAppend = employee.Arabic_Name; break;
                    case SubjectAppendItems.EmployeeNameEnglish: subAppend = employee.English_Name; break;
                }
                emailTemplateDto.Subject += " " + subAppend;
            }

            return emailTemplateDto;
        }


        #endregion

        /// <summary>
        /// Each id goes through the full SaveSignature path, with its validation and its own
        /// Commit. A failure on one id is caught and the loop moves to the next, so signatures
        /// saved earlier stay saved.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            foreach (var signatureId in signatureIdz)
            {
                try
                {
                    var requestSignature = _unitOfWork.ChangeDayOffRequestSignatureRepo.GetSignatureById(signatureId);
                    // The log data is rebuilt for each signature from that signature's own user,
                    // so each save is logged as an auto-approval under its signatory.
                    LogData = HeaderData.CreateAutoApproveRequestLogData(requestSignature.UserId, (int)DAL.Workflow.WorkflowScreens.ChangeDaysOffSignature);

                    // SaveSignature later overwrites SignatureTime, SignatureDateHijri and Turn
                    // from SignatureDate and its own constant. In effect, only the date, the
                    // decision and the comment copied here are kept.
                    requestSignature.SignatureDate = signature.SignatureDate;
                    requestSignature.SignatureTime = signature.SignatureTime;
                    requestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                    requestSignature.Turn = signature.Turn;
                    requestSignature.Approved = signature.Approved;
                    requestSignature.SignatureComment = signature.SignatureComment;

                    ChangeDayoffRequestSignatureDto changeDayoffRequestSignatureDto = _mapper.Map<WF_ChangeDayoffRequestSignature, ChangeDayoffRequestSignatureDto>(requestSignature);
                    SaveSignature(changeDayoffRequestSignatureDto);
                }
                catch (Exception)
                {
                    continue;
                }
            }
        }
    }
}
