/*
 * Records a signer's decision on a permission request and carries out what follows from it.
 * SaveSignature runs ValidateSaveSignature, marks the signature done, saves it through the unit of
 * work, may update the mission place, and commits. It then reloads the request to sync payroll,
 * send mail and push a Firebase notification. Email and mobile texts are both rendered through the
 * Razor engine from one field set built by GetTemplateFields. AutoApprovedSignature replays
 * SaveSignature for system approvals, and a Hangfire job mails employees once HR has decided. The
 * remaining public members page or list signatures and request history.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AttendanceRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Models;
using Hangfire;
using Microsoft.Extensions.Configuration;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using Resource = Models.Workflow.AttendanceRequests.Resource.PermissionRequestRes;
using Resource2 = Models.Workflow.Resource.WorkflowCommonRes;
using SharedKernel.Global;
using DALTATO.Encryption;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using Models.Workflow.BasicData.Dto;

namespace BLL.Workflow.AppServices.AttendanceRequests
{
    /// <summary>
    /// Contains  all business logic methods of PermissionRequestSignatures.
    /// </summary>
    public class PermissionRequestSignaturesAppService : WFCommonRequestFunctions, IPermissionRequestSignaturesAppService, ILogData, ISendMailData
    {
        /// <summary>
        /// Kept here as well as being passed to the base class, so this class's own queries and
        /// mappings use the same instances as the shared workflow helpers.
        /// </summary>
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Initializes a new instance of the PermissionRequestSignatureAppService
        /// </summary>
        /// <param name="unitOfWork">The object that implements the <see cref="IUnitOfWork"/> interface.</param>
        /// <param name="mapper">The object that implements the <see cref="IMapper"/> interface.</param>
        public PermissionRequestSignaturesAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            this._unitOfWork = unitOfWork;
            this._mapper = mapper;
        }
        #region  Signature

        #region Signature
        /// <summary>
        /// Validate save signature.
        /// </summary>
        /// <param name="dto">The permission Request Signature to validate.</param>
        private void ValidateSaveSignature(PermissionRequestSignatureDto dto)
        {
            // The request is loaded with its navigations (type, track, signatures), and every
            // check below reads from it. A missing id would make the property reads below fail.
            var request = _unitOfWork.PermissionRequestRepo.GetById(dto.PermissionRequestId);

            // Approved value 1 triggers the closing-period, mission and vacation checks. Other
            // values skip straight to the notification and comment checks.
            if (dto.Approved == 1)
            {//refused cannot validate
                // Checks the closing rules for this request type against the permission date and
                // signer. It sits first, so any rejection it raises comes before the type-specific
                // checks.
                this.ValidateClosingRequest(Convert.ToInt32(DAL.Workflow.Enums.RequestTypeEnum.PermissionRequest), request.PermissionsDate, dto.UserId, false);
                
                // MainType 1 is a mission. Approval is blocked only when its time-permission code
                // equals the configured mission code and a compensation-day request already exists
                // for the same employee and date.
                if (request.MainType == 1)//is mission
                {
                    // The configured value is read as a string and converted, so a non-numeric
                    // parameter throws a FormatException here.
                    int timePermissionMissionNo = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(DAL.Workflow.Helper.Constant.CommonConfigParametersKeys.WFPermissionMissionNo)));

                    if (request.TimePermissionCode == timePermissionMissionNo && _unitOfWork.CompensationDayOfRequestRepo.CheckExistRequestWithMission(request.EmployeeId, request.PermissionsDate))
                    {
                        throw new NotExistException(Resource.MsgCantApproveCancelRequestHaveCompensationReq);
                    }
                }
                // MainType 0 is a permission. Its type may require an approved vacation before
                // and/or after the permission date.
                if (request.MainType == 0)//is permission
                {
                    bool hasVacation = false;
                    // The "before" lookup runs first. If it finds a vacation, hasVacation is true
                    // and neither branch below throws, even if the type also requires one after.
                    if (request.TimePermissionTypeCodeNavigation.MustHaveVacationBefor)
                    {
                        hasVacation = _unitOfWork.CombinedVacationRequestRepo.CheckEmpHaveVacationBeforPermitionDate(request.PermissionsDate, request.EmployeeId); ;
                    }
                    // Example: both flags set and no vacation before means the "after" lookup
                    // decides, and failure reports the "after" message. With only the "before"
                    // flag set and none found, the else-branch reports the "before" message.
                    if (!hasVacation && request.TimePermissionTypeCodeNavigation.MustHaveVacationAfter)
                    {
                        hasVacation = _unitOfWork.CombinedVacationRequestRepo.CheckEmpHaveVacationAfterPermitionDate(request.PermissionsDate, request.EmployeeId);
                        if (!hasVacation)
                        {
                            throw new CustomException(Resource.MustHaveApprovedVacationAfterPermition);
                        }
                    }
                    else if (!hasVacation && request.TimePermissionTypeCodeNavigation.MustHaveVacationBefor)
                    {
                        throw new CustomException(Resource.MustHaveApprovedVacationBeforPermition);
                    }
                }
            }
            
            // The post-track recipient check runs only when the request type has email
            // notification switched on.
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestEnum.PermissionRequest);
            if (requestType.SendEmailNotification)
            {
                // Finds the highest step among the request's signatures. An empty signature
                // collection makes Max throw InvalidOperationException.
                int maxStep = request.PermissionRequestSignatures.Select(x => x.StepNumber).Max();
                // If no signature on the request has this id, FirstOrDefault yields null and
                // reading StepNumber throws.
                int currentStep = request.PermissionRequestSignatures.Where(x => x.PermissionRequestSignatureId == dto.PermissionRequestSignatureId).FirstOrDefault().StepNumber;
                // Only the last step ends the track. Only then must every user type listed for
                // after-track mail resolve to an employee.
                if (maxStep == currentStep && !string.IsNullOrEmpty(request.TrackCodeNavigation.SendEmailAfterTrackToUserTypes))
                {
                    // The setting is a comma-separated list of integers. For example "2,5" gives
                    // user types 2 and 5, and a non-numeric entry makes int.Parse throw.
                    foreach (var empType in request.TrackCodeNavigation.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList())
                    {

                        // A user type that resolves to no employee blocks the save unless the
                        // track allows skipping the after-track mail.
                        if (GetEmployeeByUserType(_unitOfWork.EmployeeRepo.GetEmployeeType(request.EmployeeId, empType), empType) == null && !request.TrackCodeNavigation.SkippSendEmailAfterTrack)
                        {
                            throw new CustomException(Resource2.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist);
                        }
                    }
                }
            }
            // With Approved 2 and no comment, a comment is demanded only when the request-type
            // setting makes it mandatory. With Approved 3 and no comment, it is always demanded.
            if (dto.Approved == 2 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if ( _unitOfWork.WfCommenRepo.CheckSignatureRefusedComentMandatory((int)RequestEnum.PermissionRequest) )
                {
                    throw new CustomException(Resource2.MsgSignatureRefusedComentMandatory);
                }
            }
            else if (dto.Approved == 3 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                throw new CustomException(Resource2.SignatureCommentInverseRequired);
            }
            // The stored signature, not the incoming DTO, decides turn and ownership, so a caller
            // cannot claim a different turn or user.
            var signature = GetSignatureById(dto.PermissionRequestSignatureId);
            // Turn Done means this signature has already been acted on. Waiting means an earlier
            // step is still open. Only the remaining turn state passes.
            if (signature.Turn == (byte)DAL.Workflow.Enums.SignatoryTurn.Done)
            {
                throw new CustomException(Resource2.SignatureActionTaken);
            }
            if (signature.Turn == (byte)DAL.Workflow.Enums.SignatoryTurn.Waiting)
            {
                throw new CustomException(Resource2.SignatureNotPendingYourTurn);
            }
            // The signature must belong to the user submitting it. This runs last, after the
            // request-level checks.
            if (signature.UserId != dto.UserId)
            {
                throw new CustomException(Resource2.SignatureNotPendingInThisUser);
            }
        }

        /// <summary>
        /// Save the permission Request Signature.
        /// </summary>
        /// <param name="dto">The permission Request Signature to save.</param>
        public int SaveSignature(PermissionRequestSignatureDto dto)
        {
            // The log data is attached to the unit of work before validation or any write, so this
            // method's repository changes carry it.
            _unitOfWork.LogData = LogData;
            ValidateSaveSignature(dto);

            // Both derived fields come from SignatureDate, so any time or Hijri date already on
            // the DTO is replaced. A null SignatureDate falls back to DateTime's default value.
            dto.SignatureTime = dto.SignatureDate.GetValueOrDefault().ToString("HH:mm:ss");
            dto.SignatureDateHijri = DateUtilities.ConvertDateToHijri(dto.SignatureDate.GetValueOrDefault(), 0);
            // Forcing Turn to Done is what makes a second submission for the same signature fail
            // at validation.
            dto.Turn = (byte)DAL.Workflow.Enums.SignatoryTurn.Done;
            var entity = _mapper.Map<PermissionRequestSignature>(dto);
            // The repository returns an int and the new signature id. Below, the int is used as
            // the next user's code: a positive value marks a request still pending on another
            // signer.
            var res = _unitOfWork.PermissionRequestSignatureRepo.SaveSignature(entity, DAL.Workflow.RequestType.PermissionRequest,out var signatureId);
            // Only users passing this authorization check can change the mission place, and only
            // when the DTO carries one.
            if (_unitOfWork.WfCommenRepo.CheckAuthorization(dto.UserId, 15466))
            {
                if (dto.MissionPlaceCode != null)
                {
                    _unitOfWork.PermissionRequestRepo.UdatetRequestMissionPlace(dto.PermissionRequestId, dto.MissionPlaceCode.GetValueOrDefault());
                }
            }
            // The signature and mission place are committed here, before any mail or notification
            // work. A failure in that later work does not undo the saved decision.
            _unitOfWork.Commit();

            //email body after action selected
            var request = _unitOfWork.PermissionRequestRepo.GetById(dto.PermissionRequestId);
            // The request is reloaded after the commit, so DepartmentApproval and the other fields
            // reflect the state the repository save produced.
            var requestDto = _mapper.Map<PermissionRequestDto>(request);
            // Payroll is synced only once DepartmentApproval is 1. See
            // SyncPermissionRequestWithPayRoll.
            SyncPermissionRequestWithPayRoll(requestDto);

            // Mail and Firebase exceptions are caught here, so the caller still receives res once
            // the commit has succeeded.
            try
            {
                // Returns the users who were mailed after the track ended, and Firebase reuses
                // that list below. The list is empty when mail is switched off.
                var UsersNotifAfterTrack = this.SendMail(dto, res, requestDto);

                #region NotificationFireBase

                // RequestStatus is Pending while another signer is next (res > 0). Otherwise it is
                // the signer's own Approved value.
                var firebaseNotification = new FirebaseNotificationCommenDto()
                {
                    RequestType = (int)RequestEnum.PermissionRequest,
                    NextUserId = res,
                    AddBy = request.AddBy,
                    EmployeeCode = request.EmployeeId,
                    RequestDate = request.AddDate,
                    CurrentUserCode = dto.UserId,
                    NotificationTemplateCode = GetNotificationTemplateForRequest(dto.Approved),
                    UsersNotifAfterTrack = UsersNotifAfterTrack,
                    FirebaseRequestDataDto = new FirebaseRequestDataDto() { RequestId = dto.PermissionRequestId, SignatureId = signatureId, RequestStatus = res > 0 ? (byte)(int)DAL.Workflow.Enums.RequestStatus.Pending : dto.Approved, RequestType = (int)RequestEnum.PermissionRequest }
                };
                // Fills the mobile templates onto this object and then dispatches it.
                SendFirebaseNotification(requestDto, firebaseNotification);

                #endregion

            }
            catch (System.Exception ex)
            {
            }

            return res;
        }

        /// <summary>
        /// Hands the request to the shared payroll sync only when its department approval equals 1.
        /// Any other value leaves payroll untouched.
        /// </summary>
        private void SyncPermissionRequestWithPayRoll(PermissionRequestDto permissionRequestDto)
        {
            if (permissionRequestDto.DepartmentApproval == 1)
            {
                var model = new RequestsSignatureModel()
                {
                    MainType = permissionRequestDto.MainType,
                    RequestCode = permissionRequestDto.PermissionRequestId,
                    RequestTypeCode = (int)DAL.Workflow.Enums.RequestTypeEnum.PermissionRequest
                };

                // The model carries just main type, request id and request type. The shared base
                // method does the rest.
                SyncWithPayRollRepo(model);
            }
        }

        /// <summary>
        /// Get Notification template for request based on the approval status.
        /// </summary>
        /// <param name="Approved">request Status.</param>
        private static int GetNotificationTemplateForRequest(byte Approved)
        {
            // Maps the approval value to a notification template: Approve gives RequestApproval
            // and Refused gives RequestRefuse. Every other value, including pending, falls back to
            // NewRequest.
            if ((int)DAL.Workflow.Enums.RequestStatus.Approve == Approved)
            {
                return (int)DAL.Workflow.Enums.NotificationTemplateEnum.RequestApproval;
            }
            else if ((int)DAL.Workflow.Enums.RequestStatus.Refused == Approved)
            {
                return (int)DAL.Workflow.Enums.NotificationTemplateEnum.RequestRefuse;
            }
            return (int)DAL.Workflow.Enums.NotificationTemplateEnum.NewRequest;
        }

        /// <summary>
        /// Send email for request based on the approval status.
        /// </summary>
        /// <param name="dto">The saved signature.</param>
        /// <param name="userCode">the next user to receive email.</param>
        /// <param name="requestDto">Request Data.</param>
        private List<int> SendMail(PermissionRequestSignatureDto dto, int userCode, PermissionRequestDto requestDto)
        {
            // Starts empty, so callers get an empty list, not null, when mail sending is off.
            var UsersNotifAfterTrack = new List<int>();
            if (SendMailData.IsSendMail)
            {
                // Resolves the signer, as a manager user type, from the signing user's id. The
                // result fills the signatory name fields in the templates.
                var empType = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)DAL.Workflow.Enums.UserType.Manager, dto.UserId);
                var signaturoryEmployee = GetEmployeeByUserType(empType, (int)DAL.Workflow.Enums.UserType.Manager, dto.UserId);
                var emailTemplate = new EmailTemplateDto();
                // An after-track template is prepared only once the department decision is final.
                // Approve picks the track's approval template, and any other final value picks its
                // refused template.
                if (requestDto.DepartmentApproval != (int)DAL.Workflow.Enums.RequestStatus.Pending)
                {
                    int? templateAfterTrack = requestDto.DepartmentApproval == (int)DAL.Workflow.Enums.RequestStatus.Approve ? requestDto.TrackCodeNavigation.EmailAfterTrackTemplateCode : requestDto.TrackCodeNavigation.EmailUserTypeRefusedAfterTrackTemplateCode;
                    emailTemplate = GetEmailTemplateForRequest(requestDto, dto.Approved, signaturoryEmployee, null, templateAfterTrack);
                }
                // Carries up to three rendered templates: one for this decision, one for the next
                // signer (only when userCode > 0), and the after-track one. The after-track
                // template is a blank EmailTemplateDto while still pending.
                SignatureMailDto mailDto = new SignatureMailDto()
                {
                    EmployeeId = requestDto.EmployeeId,
                    RequestCreatedBy = requestDto.AddBy,
                    NextUserTrackCode = userCode,
                    UserId = dto.UserId,
                    RequestId = requestDto.PermissionRequestId.GetValueOrDefault(),
                    RequestTypeId = (int)RequestEnum.PermissionRequest,
                    TrackCode = requestDto.TrackCode,
                    Approved = dto.Approved,
                    DepartmentApproval = requestDto.DepartmentApproval,
                    emailTemplate = GetEmailTemplateForRequest(requestDto, dto.Approved, signaturoryEmployee, null),
                    sendingEmailTemplate = userCode > 0 ? GetEmailTemplateForRequest(requestDto, (int)DAL.Workflow.Enums.RequestStatus.Pending, signaturoryEmployee, null) : null,
                    emailTemplateAfterTrack = emailTemplate,
                };
                // The base mail routine decides recipients from these codes and returns who was
                // notified after the track.
                UsersNotifAfterTrack = SendSignaturedMail(mailDto);
            }
            return UsersNotifAfterTrack;
        }

        /// <summary>
        /// Get email template for request based on the approval status.
        /// </summary>
        /// <param name="permissionRequest">Request Data.</param>
        /// <param name="emptype">request Status.</param>
        /// <param name="signatoryEmployee">the employee who signed.</param>
        /// <param name="receiverUser">the user who receives the email.</param>
        /// <param name="templateAfterTrack">template used after the track ends.</param>
        private EmailTemplateDto GetEmailTemplateForRequest(PermissionRequestDto permissionRequest, byte emptype, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, int? templateAfterTrack = null)
        {
            // Loads the request's employee in the current language. Its level code picks the
            // template variant, and its names fill the fields.
            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(permissionRequest.EmployeeId, DAL.Workflow.ApplicationContext.AppConfiguration.CurrentLanguage, 0);
            // First throws if the request's time-permission code is missing from the permission
            // types.
            var permissionType = _unitOfWork.TimePermissionsTypeRepo.GetAllPermissionsTypes().First(a => a.TimePermissionCode == permissionRequest.TimePermissionCode);

            var emailTemplate = new EmailTemplateDto();
            // The approval value selects the template: 0 and 3 share one, and 1 and 2 each have
            // their own. Other values keep the blank template unless a template code comes in as
            // templateAfterTrack.
            switch (emptype)
            {
                case 0:
                case 3:
                    emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate(21, employee.LevelCode.GetValueOrDefault(), null, 0, (int)permissionRequest.MainType));
                    break;
                case 1:
                    emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate(22, employee.LevelCode.GetValueOrDefault(), null, 0, (int)permissionRequest.MainType));
                    break;
                case 2:
                    emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate(23, employee.LevelCode.GetValueOrDefault(), null, 0, (int)permissionRequest.MainType));
                    break;
            }
            // An explicit after-track template code replaces whatever the switch picked.
            if (templateAfterTrack.HasValue)
            {
                emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplateByCode(templateAfterTrack.GetValueOrDefault()));
            }

            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestEnum.PermissionRequest);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);

            // The signature link is built from the request type and request id. Email and mobile
            // bodies share this same field set.
            var fields = GetTemplateFields(GetSignatureLink(requestTypeDto, permissionRequest.PermissionRequestId.GetValueOrDefault(), 0), permissionRequest, signatoryEmployee, receiverUser, employee, permissionType);

            // The template body is treated as a Razor view with the fields object as its model.
            emailTemplate.Body = _razorTemplateEngine.RazorParse(emailTemplate.Body, fields);

            // A subject append code adds a space and the employee's Arabic or English name. For
            // example, subject "Request" with EnName becomes "Request " plus the English name. Any
            // other code appends just the space.
            if (emailTemplate.SubjectAppendCode.HasValue)
            {
                string type = string.Empty;
                switch ((DAL.Workflow.SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case DAL.Workflow.SubjectAppendItems.ArName:
                        type = employee.Arabic_Name;
                        break;
                    case DAL.Workflow.SubjectAppendItems.EnName:
                        type = employee.English_Name;
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + type;
            }
            return emailTemplate;
        }

        /// <summary>
        /// Builds the Razor model from the request, employee and permission type. Missing signatory
        /// or receiver gives empty strings, not null.
        /// </summary>
        private static PermissionRequestFields GetTemplateFields(string signatureLink, PermissionRequestDto permissionRequest, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, DAL.Workflow.Models.EmployeeInfo employee, DAL.Workflow.Entities.BasicData.TimePermissionsType permissionType)
        {
            var fields = new PermissionRequestFields()
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                PermissionTypeName = permissionType.Name,
                PermissionTypeNameAr = permissionType.Arabic_Name,
            };

            // Each date is given in two orders: year-month-day for the base field and
            // day-month-year for the En field.
            fields.RequestDate = permissionRequest.AddDate.ToString("yyyy-MM-dd");
            fields.RequestDateEn = permissionRequest.AddDate.ToString("dd-MM-yyyy");

            fields.PermissionDate = permissionRequest.PermissionsDate.ToString("yyyy-MM-dd");
            fields.PermissionDateEn = permissionRequest.PermissionsDate.ToString("dd-MM-yyyy");

            fields.FromTime = permissionRequest.TimeFromFormatted;
            fields.ToTime = permissionRequest.TimeToFormatted;

            // The minute total is turned into text so the template can place it directly.
            fields.TotalMinutes = permissionRequest.TotalMinutes.ToString();

            fields.PositionName = employee.PositionName;
            fields.PositionNameAr = employee.PositionNameAr;

            fields.EmployeeCode = employee.EmployeeCode.ToString();

            fields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            fields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;

            fields.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;
            fields.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;

            fields.SignatureLink = signatureLink;

            return fields;
        }

        /// <summary>
        /// Get the permission Request Signature.
        /// </summary>
        /// <param name="searchDto">Contains the request search parameters.</param>
        public PagingResult<PermissionRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto searchDto)
        {
            // The projection below runs on the repository query, and the language switch picks
            // Arabic or English names per column.
            var searchModel = _mapper.Map<RequestSearchModel>(searchDto);

            var query = _unitOfWork.PermissionRequestSignatureRepo.GetPermissionRequestSignaturesByUser(searchModel).Select(p => new PermissionRequestSignatureGridDto
            {
                PermissionRequestId = p.PermissionRequestId,
                EmployeeId = p.PermissionRequestCodeNavigation.EmployeeId,
                EmployeeName = (int)DAL.Workflow.ApplicationContext.AppConfiguration.CurrentLanguage == (int)DAL.Workflow.Languages.Arabic ?
                 p.PermissionRequestCodeNavigation.EmployeeCodeNavigation.ArabicName : p.PermissionRequestCodeNavigation.EmployeeCodeNavigation.Name,
                TimePermissionCode = p.PermissionRequestCodeNavigation.TimePermissionCode,
                PermissionType = (int)DAL.Workflow.ApplicationContext.AppConfiguration.CurrentLanguage == (int)DAL.Workflow.Languages.Arabic ?
                p.PermissionRequestCodeNavigation.TimePermissionTypeCodeNavigation.Arabic_Name : p.PermissionRequestCodeNavigation.TimePermissionTypeCodeNavigation.Name,
                TimeFrom = p.PermissionRequestCodeNavigation.TimeFrom,
                TimeTo = p.PermissionRequestCodeNavigation.TimeTo,
                TotalMinutes = p.PermissionRequestCodeNavigation.TotalMinutes,
                DepartmentApproval = p.PermissionRequestCodeNavigation.DepartmentApproval,
                DepartmentApprovalName = (int)DAL.Workflow.ApplicationContext.AppConfiguration.CurrentLanguage == (int)DAL.Workflow.Languages.Arabic ?
                p.PermissionRequestCodeNavigation.WfRequestStatus.RequestStatusName : p.PermissionRequestCodeNavigation.WfRequestStatus.RequestStatusNameEn,
                HRApproval = p.PermissionRequestCodeNavigation.HRApproval,
                HRApprovalName = (int)DAL.Workflow.ApplicationContext.AppConfiguration.CurrentLanguage == (int)DAL.Workflow.Languages.Arabic ?
                p.PermissionRequestCodeNavigation.HRApprovalStatus.RequestStatusName : p.PermissionRequestCodeNavigation.HRApprovalStatus.RequestStatusNameEn,
                AddDate = p.PermissionRequestCodeNavigation.AddDate,
                PermissionsDate = p.PermissionRequestCodeNavigation.PermissionsDate,
                PermissionStatus = (int)DAL.Workflow.ApplicationContext.AppConfiguration.CurrentLanguage == (int)DAL.Workflow.Languages.Arabic ?
                p.PermissionRequestCodeNavigation.TimePermissionsKindNavigation.Arabic_Name : p.PermissionRequestCodeNavigation.TimePermissionsKindNavigation.Name,
                Reason = p.PermissionRequestCodeNavigation.Reason,
                HaveAnyApproval = p.Approved != 0,
                SignatureApprove = p.Approved,
                PermissionRequestSignatureId = p.PermissionRequestSignatureId,
                SignatureComment = p.SignatureComment,
                SectionCode = p.PermissionRequestCodeNavigation.EmployeeCodeNavigation.SectionCode,
                MainType = p.PermissionRequestCodeNavigation.MainType,
                StepNumber = p.StepNumber,
                Period = p.PermissionRequestCodeNavigation.Period, PYear = p.PermissionRequestCodeNavigation.PYear,
                IsInverse = string.IsNullOrEmpty(p.SignatureCommentInverse)?false: true
            });

            // Paging is applied on the query, so only the requested page is materialised.
            var result = query.ToPagingResult(searchDto.PagingRequest);

            // An empty page is reported as NotExistException, not as an empty result, so callers
            // must handle the exception.
            if (result.Count <= 0)
            {
                throw new NotExistException(Models.Workflow.Resource.ValidationMessageRes.MsgRequestNotExist);
            }

            return result;
        }

        /// <summary>
        /// Get the permission Request Signature.
        /// </summary>
        /// <param name="permissionRequestSignatureId">The permission Request Signature id.</param>
        public PermissionRequestSignatureDto GetSignatureById(long permissionRequestSignatureId)
        {
            // Returns the mapped signature. ValidateSaveSignature relies on it for the stored turn
            // and owner.
            return _mapper.Map<PermissionRequestSignatureDto>(_unitOfWork.PermissionRequestSignatureRepo.GetSignatureById(permissionRequestSignatureId));
        }
        #endregion

        #region  Request History
        /// <summary>
        /// Get request History By User.
        /// </summary>
        /// <param name="requestSearchDto">Contains the request search parameters.</param>
        public List<PermissionRequestDto> GetRequestHistory(RequestSearchDto requestSearchDto)
        {
            // Maps the search DTO to the repository model and returns the history requests as
            // DTOs.
            var requestSearchModel = _mapper.Map<RequestSearchModel>(requestSearchDto);
            var result = _unitOfWork.PermissionRequestSignatureRepo.GetRequestHistory(requestSearchModel);
            return _mapper.Map<List<PermissionRequestDto>>(result);
        }

        /// <summary>
        /// Uses the same history query but reduces each request to a short, language-dependent row
        /// for an employee view.
        /// </summary>
        public IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto)
        {
            var requestSearchModel = _mapper.Map<RequestSearchModel>(requestSearchDto);
            return _unitOfWork.PermissionRequestSignatureRepo.GetRequestHistory(requestSearchModel)
                .Select(p => new EmployeeRequestHistoryDto
                {
                    EmployeeCode = p.EmployeeId,
                    RequestDate = p.AddDate,
                    DepartmentApproval = p.DepartmentApproval,
                    DepartmentApprovalName = DAL.Workflow.ApplicationContext.AppConfiguration.CurrentLanguage == DAL.Workflow.Languages.Arabic
                    ? p.WfRequestStatus.RequestStatusName : p.WfRequestStatus.RequestStatusNameEn,
                    PermissionStatus = DAL.Workflow.ApplicationContext.AppConfiguration.CurrentLanguage == DAL.Workflow.Languages.Arabic
                    ? p.TimePermissionsKindNavigation.Arabic_Name : p.TimePermissionsKindNavigation.Name,
                    PermissionType = DAL.Workflow.ApplicationContext.AppConfiguration.CurrentLanguage == DAL.Workflow.Languages.Arabic
                    ? p.TimePermissionTypeCodeNavigation.Arabic_Name : p.TimePermissionTypeCodeNavigation.Name,
                    TimeFrom = p.TimeFrom,
                    TimeTo = p.TimeTo
                }).ToList();
        }
        /// <summary>
        /// Send Notification
        /// </summary>
        /// <param name="requestDto">Request Data.</param>
        /// <param name="firebaseNotification">firebase object to send message.</param>
        private void SendFirebaseNotification(PermissionRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            //send notification to me
            #region ToMe NotificationFireBase
            firebaseNotification.MobileNotificationTemplate = GetNotificationTemplateForRequest(requestDto, firebaseNotification);
            #endregion
            #region ToEmployee NotificationFireBase
            // Order matters: the first template is rendered with the code set by SaveSignature
            // before this block overwrites NotificationTemplateCode. For a final decision,
            // department approval 1 picks one code and any other non-zero value picks the other.
            if (requestDto.DepartmentApproval != 0)
            {
                firebaseNotification.NotificationTemplateCode = requestDto.DepartmentApproval == 1 ? 193 : 247;
                firebaseNotification.MobileNotificationTemplateAfterTrack = GetNotificationTemplateForRequest(requestDto, firebaseNotification);
            }
            // The base dispatcher receives both templates; the after-track one stays unset while
            // the request is pending.
            SendFirebaseNotificationSig(firebaseNotification);
            #endregion
        }

        /// <summary>
        /// prepare Notification Template for specific request.
        /// </summary>
        /// <param name="requestDto">Request Data.</param>
        /// <param name="firebaseNotification">firebase object to send message.</param>
        private MobileNotificationTemplateDto GetNotificationTemplateForRequest(PermissionRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            // The current signer is resolved as a manager user type, and it fills the signatory
            // fields of the mobile text.
            var Signature = (_unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)DAL.Workflow.Enums.UserType.Manager, firebaseNotification.CurrentUserCode));
            var reaciever = GetEmployeeByUserType(Signature, (int)DAL.Workflow.Enums.UserType.Manager, firebaseNotification.CurrentUserCode);

            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(requestDto.EmployeeId, DAL.Workflow.ApplicationContext.AppConfiguration.CurrentLanguage, 0);
            var permissionType = _unitOfWork.TimePermissionsTypeRepo.GetAllPermissionsTypes().First(a => a.TimePermissionCode == requestDto.TimePermissionCode);
            // The mobile template is looked up by notification code and request type, then mapped
            // to a DTO.
            var mobileTemplate = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            var templateMobile = _mapper.Map<MobileNotificationTemplateDto>(mobileTemplate);

            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestEnum.PermissionRequest);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);

            var fields = GetTemplateFields(GetSignatureLink(requestTypeDto, requestDto.PermissionRequestId.GetValueOrDefault(), 0), requestDto, reaciever, null, employee, permissionType);

            // Both the English and Arabic bodies are rendered with the same field model.
            templateMobile.Body = _razorTemplateEngine.RazorParse(templateMobile.Body, fields);
            templateMobile.Arabic_Body = _razorTemplateEngine.RazorParse(templateMobile.Arabic_Body, fields);

            return templateMobile;
        }




        #region HR-SendEmailToEmployeeAfterHrApproved
        /// <summary>
        /// Sends Emails to Employees After Hr Approved.
        /// </summary>
        [Hangfire.AutomaticRetry(Attempts = 3, DelaysInSeconds = new[] { 1 * 60, 5 * 60, 15 * 60 })]
        public void SendEmailToEmployeeAfterHrApproved()
        {
            try
            {
                // Picks requests where both department and HR decisions are final, the HR email
                // flag is still false, and at least one signature exists.
                var requests = _unitOfWork.PermissionRequestRepo.GetAllAsQueryable()
                                                                .Where(x => x.DepartmentApproval != ((int)DAL.Workflow.Enums.RequestStatus.Pending) && !x.HREmailIsSent && x.HRApproval != ((int)DAL.Workflow.Enums.RequestStatus.Pending))
                                                                .Where(p => p.PermissionRequestSignatures.Any(w => w.PermissionRequestId == p.PermissionRequestId)).ToList();

                var final = _mapper.Map<List<PermissionRequestDto>>(requests);

                string alternateReceiveEmail = string.Empty;
                // When the general-password setting is on, every recipient below is replaced by
                // one configured address.
                if (SendMailData != null && SendMailData.IsGeneralPassword)
                {
                    alternateReceiveEmail = Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(DAL.Workflow.Helper.Constant.CommonConfigParametersKeys.AlternateReceiveEmail)));
                }
                // Stands in as the signatory in the templates, so the mail reads as coming from
                // HR.
                EmployeeDto hr = new EmployeeDto();
                hr.Arabic_Name = "الموارد البشرية";
                hr.English_Name = "HR";
                foreach (var requestDto in final)
                {
                    // The HR decision value selects the template through the same switch as signer
                    // mail.
                    var emailTemplate = GetEmailTemplateForRequest(requestDto, requestDto.HRApproval, hr, null);

                    // A null user lookup leaves the recipient's UserId at 0.
                    var userNotifications = _unitOfWork.SecurityUserRepo.GetUserByEmployeeCode(requestDto.EmployeeId);

                    var users = new List<EmployeeDto>()
                    {
                        new EmployeeDto
                        {
                            EMail = requestDto.EmployeeCodeNavigation.EMail,
                            Arabic_Name = requestDto.EmployeeCodeNavigation.Arabic_Name,
                            Name = requestDto.EmployeeCodeNavigation.Name,
                            UserId=userNotifications == null ? 0 : userNotifications.SecurityUserCode,
                            EmployeeCode = requestDto.EmployeeId
                        }
                    };
                    //test email
                    if (!string.IsNullOrEmpty(alternateReceiveEmail))
                    {
                        users.ForEach(x => x.EMail = alternateReceiveEmail);
                    }

                    // The flag is set and committed per request, and only after a successful send.
                    // A request whose send returns false keeps its flag and is picked up again on
                    // the next run.
                    if (MessageService.SendMailWithEmbeddedImagesAsync(DAL.Workflow.RequestType.PermissionRequest, requestDto.TrackCode, users, null, null, emailTemplate.Subject, emailTemplate.Body, requestDto.PermissionRequestId.GetValueOrDefault(), 1, true, false, 0, true))
                    {
                        _unitOfWork.LogData = LogData;
                        _unitOfWork.PermissionRequestRepo.UpdateHREmailIsSent((double)requestDto.PermissionRequestId.GetValueOrDefault());
                        _unitOfWork.Commit();
                    }
                }
            }
            catch (System.Exception ex)
            {

            }
        }
        #endregion

        /// <summary>
        /// Auto-approves each signature id separately. An exception for one id is caught, so the
        /// rest are still processed.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, Models.Workflow.General.RequestSignature signature)
        {
            foreach (var signatureId in signatureIdz)
            {
                try
                {
                    var entity = _unitOfWork.PermissionRequestSignatureRepo.GetSignatureById(signatureId);
                    // LogData is rebuilt for each signature's owner before SaveSignature copies it
                    // to the unit of work, so every save is logged as an auto-approval for that
                    // user.
                    LogData = DAL.Workflow.HeaderData.CreateAutoApproveRequestLogData(entity.UserId, (int)AppActions.AutoApproveSignature);
                    // Copies the supplied decision onto the stored signature. SaveSignature later
                    // recomputes the time and Hijri date from SignatureDate.
                    entity.SignatureDate = signature.SignatureDate;
                    entity.SignatureTime = signature.SignatureTime;
                    entity.SignatureDateHijri = signature.SignatureDateHijri;
                    entity.Turn = signature.Turn;
                    entity.Approved = signature.Approved;
                    entity.SignatureComment = signature.SignatureComment;
                    var dto = _mapper.Map<DAL.Workflow.Entities.AttendanceRequests.PermissionRequestSignature, PermissionRequestSignatureDto>(entity);
                    // Runs the full save path, including validation, commit, payroll sync and
                    // notifications, exactly as for a manual signature.
                    SaveSignature(dto);
                }
                catch (System.Exception ex)
                {
                }
            }
        }

        #endregion

        #endregion

    }
}
