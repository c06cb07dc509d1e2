/*
 * Records one approver's decision on an external fingerprint request, then carries out what
 * follows from it, and also serves the read queries for signatures and request history.
 * `SaveSignature` is the central path: `ValidateSaveSignature` rejects bad input, the repository
 * stores the signature, the unit of work commits, and the request is reloaded. It then feeds
 * payroll sync, project check-in and check-out logs, e-mail and Firebase notifications. The
 * private email and mobile template builders load a template and fill it through
 * `GetTemplateFields` and the Razor engine. `AutoApprovedSignature` reuses `SaveSignature` once
 * per signature, setting `LogData` first, because `SaveSignature` copies `LogData` into the unit
 * of work.
 */
using AutoMapper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using Models.Workflow.Resource;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AttendanceRequests;
using DALTATO.Exceptions;
using Models.Workflow.BasicData.Dto;
using BLL.Workflow.Helper;
using Models.Workflow.General;

namespace BLL.Workflow.AppServices.AttendanceRequests
{
    /// <summary>
    /// Builds on `WFCommonRequestFunctions`, whose members supply `LogData`, `SendMailData`,
    /// `_razorTemplateEngine`, the closing and employee lookups, the signature link and the send
    /// helpers used below.
    /// </summary>
    public class FingerPrintRequestSignaturesAppService : WFCommonRequestFunctions, IFingerPrintRequestSignaturesAppService
    {
        private readonly IMapper _mapper;
        /// <summary>
        /// The same unit of work is handed to the base class, so repository reads, the single
        /// `Commit` and the later log writes all share one context.
        /// </summary>
        private readonly DAL.Workflow.IUnitOfWork _unitOfWork;
        public FingerPrintRequestSignaturesAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Throws a `CustomException` at the first failed rule and is called before anything is
        /// mapped or stored, so a rejected signature leaves no trace. Checks run in this order: the
        /// closing period, after-track mail recipients, comment rules, then the stored signature's
        /// state and owner.
        /// </summary>
        private void ValidateSaveSignature(FingerPrintRequestSignatureDto dto)
        {
            // The request must exist, because its date, signature list and track navigation are
            // read below without a null check.
            var request = _unitOfWork.FingerPrintRequestRepo.GetById(dto.FingerPrintRequestId);
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((short)RequestType.ExternalFingerPrint);

            // Checks the request date against the closing rules of the base class for this request
            // type and signing user.
            ValidateClosingRequest((short)RequestType.ExternalFingerPrint, request.RequestDate, dto.UserId);
            if (requestType.SendEmailNotification == true)
            {
                // Worked example: stored signatures with steps 1, 2 and 3, where the dto's
                // signature is step 3, make this the last step, so the after-track recipient check
                // runs. A signature at step 2 skips it.
                var maxStep = request.FingerPrintRequestSignature.Select(x => x.StepNumber).Max();
                var stepNumber = request.FingerPrintRequestSignature.FirstOrDefault(x => x.FingerPrintRequestSignatureId == dto.FingerPrintRequestSignatureId).StepNumber;
                if (maxStep == stepNumber && !string.IsNullOrEmpty(request.TrackCodeNavigation.SendEmailAfterTrackToUserTypes))
                {
                    // The track holds user types as comma-separated integers. For example, "4,7"
                    // is checked as 4 and then 7; an entry that is not a number makes `int.Parse`
                    // throw `FormatException`.
                    foreach (var item in request.TrackCodeNavigation.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList())
                    {
                        var type = _unitOfWork.EmployeeRepo.GetEmployeeType(request.EmployeeId, item);
                        // Blocks the signature only when no employee fills that user type for the
                        // requester and the track does not allow skipping the after-track mail.
                        if (GetEmployeeByUserType(type, item) == null && request.TrackCodeNavigation.SkippSendEmailAfterTrack == false)
                        {
                            throw new CustomException(WorkflowCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist);
                        }
                    }
                }
            }

            // Comment rules by the numeric `Approved` value. For 2 and 1 with an empty comment, a
            // per-request-type repository setting decides. Value 3 always needs a comment. Value 0
            // is always rejected, even with a comment, because the first three branches only match
            // empty comments.
            if (dto.Approved == 2 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (_unitOfWork.WfCommenRepo.CheckSignatureRefusedComentMandatory((short)RequestType.ExternalFingerPrint))
                    throw new CustomException(WorkflowCommonRes.MsgSignatureRefusedComentMandatory);
            }
            else if (dto.Approved == 1 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (_unitOfWork.WfCommenRepo.CheckSignatureApprovedComentMandatory((short)RequestType.ExternalFingerPrint))
                    throw new CustomException(WorkflowCommonRes.MsgSignatureApprovedComentMandatory);
            }
            else if (dto.Approved == 3 && string.IsNullOrEmpty(dto.SignatureComment))
                throw new CustomException(WorkflowCommonRes.SignatureCommentInverseRequired);
            else if (dto.Approved == 0)
                throw new CustomException(WorkflowCommonRes.ApprovedActionCantBePending);

            // Reloads the stored signature, so `Turn` and `UserId` are judged from the database
            // rather than from values the caller put in the dto.
            var signature = GetSignatureById(dto.FingerPrintRequestSignatureId);

            // A signature already marked `Approved` by an earlier save cannot be saved again.
            // `SaveSignature` sets this turn on every save.
            if (signature.Turn == (byte)EnumSignatureTurn.Approved)
                throw new CustomException(WorkflowCommonRes.SignatureActionTaken);

            if (signature.Turn == (byte)EnumSignatureTurn.Nothing)
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingYourTurn);

            // The dto's `UserId` must equal the stored owner. `AutoApprovedSignature` passes
            // because its dto is built from the stored row.
            if (signature.UserId != dto.UserId)
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingInThisUser);

        }
        /// <summary>
        /// Returns the next user in the track as reported by the repository. A positive value is
        /// later read as "still in process". Work after the `Commit` cannot undo the saved
        /// signature.
        /// </summary>
        public int SaveSignature(FingerPrintRequestSignatureDto dto)
        {
            // Must precede the repository save so that the write is logged with the caller's log
            // data.
            _unitOfWork.LogData = LogData;

            ValidateSaveSignature(dto);

            long FingerPrintRequestSignatureId = 0;
            // Time text is taken from `SignatureDate` in 24-hour form. For example, 14:05:09 gives
            // "14:05:09", and a null date falls back to `default(DateTime)`, giving "00:00:00".
            dto.SignatureTime = dto.SignatureDate.GetValueOrDefault().ToString("HH:mm:ss");
            dto.SignatureDateHijri = DateUtilities.ConvertDateToHijri(dto.SignatureDate.GetValueOrDefault(), 0);
            // Marks the signature as acted on. This is the state that makes a repeated save of the
            // same signature fail validation.
            dto.Turn = (byte)EnumSignatureTurn.Approved;
            var signature = _mapper.Map<FingerPrintRequestSignature>(dto);
            // The repository decides the next signer and outputs the stored signature's id, which
            // is later placed in the Firebase request data.
            var nextUserId = _unitOfWork.FingerPrintRequestSignatureRepo.SaveSignature(signature, RequestType.ExternalFingerPrint, out FingerPrintRequestSignatureId);
            // Committing before the reload lets the reloaded request show the department decision
            // that this signature may have produced.
            _unitOfWork.Commit();
            var request = _unitOfWork.FingerPrintRequestRepo.GetById(dto.FingerPrintRequestId);
            var requestDto = _mapper.Map<FingerPrintRequestDto>(request);
            // Runs outside any try block, so an exception here reaches the caller even though the
            // signature is already committed.
            SyncOverTimeRequestWithPayRoll(requestDto);
            try
            {
                // The project check-in and check-out pair is written only when the department
                // outcome is approved and the request has both a project code and an area code.
                if (request.FingerAreaProjectsCode.HasValue && requestDto.DepartmentApproval == (int)Helper.EnumDepartmentResponse.ApprovedActionTaken)
                {
                    if (request.FingerAreaCode.HasValue)
                    {

                        DAL.Workflow.Models.FingerPrintInProjectModel checkIn = new DAL.Workflow.Models.FingerPrintInProjectModel
                        {
                            EmployeeCode = requestDto.EmployeeId,
                            CheckDateTime = requestDto.RequestDate + requestDto.RequestTime,
                            FingerAreaCode = requestDto.FingerAreaCode.GetValueOrDefault(),
                            FingerAreaProjectsCode = requestDto.FingerAreaProjectsCode.GetValueOrDefault(),
                            PositionTasksCodeLst = request.FingerPrintRequestPositionTasks.Select(p => p.PositionTasksCode).ToList(),
                            FingerAreaUnitsCodeLst = request.FingerPrintRequestAreaUnits.Select(p => p.FingerAreaUnitCode).ToList()


                        };

                        // The returned log id is what links the check-out record below to this
                        // check-in.
                        int checkInLogId = _unitOfWork.FingerPrintInOutProjectRepo.AddFingerPrintInProject(dto.UserId, checkIn, true);



                        DAL.Workflow.Models.FingerPrintOutProjectModel checkOut = new DAL.Workflow.Models.FingerPrintOutProjectModel();
                        checkOut.LogInId = checkInLogId;
                        // Check-out uses the request day plus `OutFingerPrintTime`; a null
                        // out-time falls back to `TimeSpan.Zero`, which is midnight of that day.
                        checkOut.CheckDateTimeOut = requestDto.RequestDate.Date.Add(requestDto.OutFingerPrintTime.GetValueOrDefault());
                        _unitOfWork.FingerPrintInOutProjectRepo.SaveFingerPrintOutProject(dto.UserId, checkOut);

                    }
                }
            }
            catch (Exception ex)
            {
                // do nothing
            }
            // A separate block: when the request points to an existing checkpoint log, that log is
            // closed at the request day plus `RequestTime`. It runs whether or not the block above
            // succeeded.
            try
            {
                if (requestDto.DepartmentApproval == (int)Helper.EnumDepartmentResponse.ApprovedActionTaken)
                {

                    // Any exception in this block is caught and dropped, so a failed log write
                    // does not change the returned next user.
                    if (requestDto.FingerAreaCheckPointLogCode.HasValue)
                    {
                        DAL.Workflow.Models.FingerPrintOutProjectModel checkOut = new DAL.Workflow.Models.FingerPrintOutProjectModel();
                        checkOut.LogInId = requestDto.FingerAreaCheckPointLogCode.GetValueOrDefault();
                        checkOut.CheckDateTimeOut = requestDto.RequestDate.Date.Add(requestDto.RequestTime);
                        _unitOfWork.FingerPrintInOutProjectRepo.SaveFingerPrintOutProject(dto.UserId, checkOut);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            try
            {
                // The users mailed after the track are passed on so the Firebase step can notify
                // the same people.
                var usersToSendMail = SendMail(dto, nextUserId, requestDto);

                var firebaseNotification = new FirebaseNotificationCommenDto()
                {
                    RequestType = (byte)RequestType.ExternalFingerPrint,
                    NextUserId = nextUserId,
                    AddBy = request.RecordAddBy,
                    EmployeeCode = request.EmployeeId,
                    RequestDate = request.RequestDate,
                    CurrentUserCode = dto.UserId,
                    NotificationTemplateCode = GetNotificationTemplateForRequest(dto.Approved),
                    UsersNotifAfterTrack = usersToSendMail,
                    FirebaseRequestDataDto = new FirebaseRequestDataDto
                    {
                        RequestId = dto.FingerPrintRequestId,
                        SignatureId = FingerPrintRequestSignatureId,
                        RequestStatus = nextUserId > 0 ? (byte)RequestStatus.UnderProcedure : dto.Approved,
                        RequestType = (byte)RequestType.ExternalFingerPrint
                    }
                };
                SendFirebaseNotification(requestDto, firebaseNotification);
            }
            catch (Exception ex)
            {
                //Do noting
            }
            // Mail and notification failures are swallowed above, so the caller receives
            // `nextUserId` whenever the save and payroll sync succeeded.
            return nextUserId;
        }
        /// <summary>
        /// Sends the request to payroll only when the configuration switch converts to true and the
        /// department outcome is approved. Otherwise it returns without doing anything.
        /// </summary>
        private void SyncOverTimeRequestWithPayRoll(FingerPrintRequestDto fingerPrintRequestDto)
        {
            // The configuration value is passed through `Convert.ToBoolean`, so its stored text
            // must be convertible to a boolean.
            if (!Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(
               nameof(SystemConfigParams.ReadTimeAttandancePayRoll))))
            {
                return;
            }
            if (fingerPrintRequestDto.DepartmentApproval != (int)Helper.EnumDepartmentResponse.ApprovedActionTaken)
            {
                return;
            }

            DAL.Workflow.Models.RequestsSignatureModel requestsSignatureModel = new DAL.Workflow.Models.RequestsSignatureModel()
            {
                MainType = (int)fingerPrintRequestDto.MainType,
                RequestCode = fingerPrintRequestDto.FingerPrintRequestId,
                RequestTypeCode = (int)RequestType.ExternalFingerPrint,

            };

            SyncWithPayRollRepo(requestsSignatureModel);


        }
        /// <summary>
        /// Maps the signer's decision to a mail template code. `RequestStatus.Approved` and
        /// `RequestStatus.Refused` get the after-track templates; any other value gets the plain
        /// signature-request template.
        /// </summary>
        private int GetNotificationTemplateForRequest(byte Approved)
        {
            if (Approved == (byte)RequestStatus.Approved)
                return (int)Helper.NotificationTemplates.MailApprovedRequestAfterTrack;
            else if (Approved == (byte)RequestStatus.Refused)
                return (int)Helper.NotificationTemplates.MailRefusedRequestAfterTrack;
            else
                return (int)Helper.NotificationTemplates.MailSignatureRequest;
        }
        /// <summary>
        /// Order matters: the first mobile template is built from the code set by `SaveSignature`.
        /// Once the department has decided, the code is swapped for the employee-facing one and a
        /// second, after-track template is built from it.
        /// </summary>
        private void SendFirebaseNotification(FingerPrintRequestDto fingerPrintRequest, FirebaseNotificationCommenDto firebaseNotification)
        {
            firebaseNotification.MobileNotificationTemplate = GetNotificationTemplateForRequest(fingerPrintRequest, firebaseNotification);
            if (fingerPrintRequest.DepartmentApproval != (int)Helper.EnumDepartmentResponse.NoActionTaken)
            {
                // A department value of exactly 1 picks the approved template; any other decided
                // value picks the refused one.
                firebaseNotification.NotificationTemplateCode = fingerPrintRequest.DepartmentApproval == 1 ? (int)Helper.NotificationTemplates.MobileFingerPrintRequestApprovedForEmp
                    : (int)Helper.NotificationTemplates.MobileFingerPrintRequestRefusedForEmp;
                firebaseNotification.MobileNotificationTemplateAfterTrack =
                    GetNotificationTemplateForRequest(fingerPrintRequest, firebaseNotification);
            }
            SendFirebaseNotificationSig(firebaseNotification);
        }

        /// <summary>
        /// Returns the users the mail step reports as notified. When `SendMailData.IsSendMail` is
        /// false, nothing is sent and the list stays empty.
        /// </summary>
        private List<int> SendMail(FingerPrintRequestSignatureDto dto, int userCode, FingerPrintRequestDto requestDto)
        {
            var receiverUsersModel = new List<int>();
            if (SendMailData.IsSendMail)
            {
                // The signatory shown in the mail is resolved from the current user as a
                // fingerprint data-entry user type, with employee code 0.
                var typeOther = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)UserType.FingerPrintDataEntry, dto.UserId);
                var employee = GetEmployeeByUserType(typeOther, (int)UserType.FingerPrintDataEntry, dto.UserId);
                EmailTemplateDto emailTemplateAfterTrack = new EmailTemplateDto();
                if (requestDto.DepartmentApproval != (int)Helper.EnumDepartmentResponse.NoActionTaken)
                {
                    // After a department decision, the track supplies the after-track template
                    // code: one column for an approved outcome, another for any other outcome.
                    var employeeCodes = requestDto.DepartmentApproval == (int)Helper.EnumDepartmentResponse.ApprovedActionTaken
                             ? requestDto.TrackCodeNavigation.EmailUserTypeAfterTrackTemplateCode
                             : requestDto.TrackCodeNavigation.EmailUserTypeRefusedAfterTrackTemplateCode;
                    emailTemplateAfterTrack = GetEmailTemplateForRequest(requestDto, dto.Approved, employee, null, employeeCodes);
                }
                var signatureMail = new SignatureMailDto
                {
                    EmployeeId = requestDto.EmployeeId,
                    RequestCreatedBy = requestDto.RecordAddBy,
                    NextUserTrackCode = userCode,
                    UserId = dto.UserId,
                    RequestId = requestDto.FingerPrintRequestId.GetValueOrDefault(),
                    RequestTypeId = (int)RequestType.ExternalFingerPrint,
                    TrackCode = requestDto.TrackCode,
                    Approved = dto.Approved,
                    DepartmentApproval = requestDto.DepartmentApproval,
                    emailTemplate = GetEmailTemplateForRequest(requestDto, dto.Approved, employee, null),
                    emailTemplateAfterTrack = emailTemplateAfterTrack,
                    sendingEmailTemplate = userCode > 0 ? GetEmailTemplateForRequest(requestDto, (byte)RequestStatus.UnderProcedure, employee, null) : null

                };
                receiverUsersModel = SendSignaturedMail(signatureMail);
            }

            return receiverUsersModel;
        }

        /// <summary>
        /// Picks a template type from `emptype`, lets an explicit after-track code override that
        /// choice, then renders the body, message and subject for this request.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForRequest(FingerPrintRequestDto fingerPrintRequest, byte emptype, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, int? afterTrackEmailTemplateCode = null)
        {
            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(fingerPrintRequest.EmployeeId,
                      DAL.Workflow.ApplicationContext.AppConfiguration.CurrentLanguage);
            // `First` throws `InvalidOperationException` when no fingerprint type matches the
            // request's type code.
            var fingerPrintType = _unitOfWork.FingerPrintTypeRepo.GetAllQueryable().First(a => a.FingerPrintTypeCode == fingerPrintRequest.FingerPrintTypeCode);
            var emailTemplate = new EmailTemplateDto();
            switch (emptype)
            {
                // Values 0 and `SignatureType.Direct` share the "inserted" template. A value that
                // matches no case leaves a new empty `EmailTemplateDto`, which the later steps
                // then fill.
                case 0:// insert new one
                case (byte)SignatureType.Direct:
                    emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((byte)EmailTemplateType.FingerPrintRequestEmpInserted, employee.LevelCode.GetValueOrDefault(), null, 0, (int)fingerPrintRequest.MainType));
                    break;
                case (byte)RequestStatus.Approved:
                    emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((byte)EmailTemplateType.FingerPrintRequestEmpApproved, employee.LevelCode.GetValueOrDefault(), null, 0, (int)fingerPrintRequest.MainType));
                    break;
                case (byte)RequestStatus.Refused:
                    emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((byte)EmailTemplateType.FingerPrintRequestEmpRefused, employee.LevelCode.GetValueOrDefault(), null, 0, (int)fingerPrintRequest.MainType));
                    break;
            }

            // A supplied after-track code replaces whatever the switch selected, so the
            // decision-based template is discarded in that case.
            if (afterTrackEmailTemplateCode != null)
            {
                emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplateByCode(afterTrackEmailTemplateCode.GetValueOrDefault()));
            }
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((short)RequestType.ExternalFingerPrint);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);
            var templateFields = GetTemplateFields(GetSignatureLink(requestTypeDto, fingerPrintRequest.FingerPrintRequestId.GetValueOrDefault()), fingerPrintRequest, signatoryEmployee, receiverUser, employee);
            emailTemplate.Body = _razorTemplateEngine.RazorParse(emailTemplate.Body, templateFields);
            // The plain-text message is rendered with the same fields and then stripped of HTML.
            // An empty message template is left as is.
            if (!string.IsNullOrEmpty(emailTemplate.MessageTemplate))
            {
                emailTemplate.MessageTemplate = _razorTemplateEngine.RazorParse(emailTemplate.MessageTemplate, templateFields);
                emailTemplate.MessageTemplate = _razorTemplateEngine.HTMLStripper(emailTemplate.MessageTemplate);
            }
            if (emailTemplate.SubjectAppendCode != null)
            {
                string subjectAppend = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.ForEmployee:
                        subjectAppend = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.ForEmployeeEn:
                        subjectAppend = employee.English_Name;
                        break;

                }
                // Example: subject "Request" with append code `ForEmployee` becomes "Request" plus
                // a space and the employee's Arabic name. A code matching neither case still adds
                // the space with nothing after it.
                emailTemplate.Subject = emailTemplate.Subject + " " + subjectAppend;
            }
            return emailTemplate;
        }

        /// <summary>
        /// Fills the Razor model. A null signatory or receiver becomes empty name strings, so
        /// templates can always read those fields.
        /// </summary>
        private static FingerPrintRequestFields GetTemplateFields(string signatureLink, FingerPrintRequestDto fingerPrintRequest, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, DAL.Workflow.Models.EmployeeInfo employee)
        {
            return new FingerPrintRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                RequestDate = fingerPrintRequest.RequestDate.ToString("yyyy-MM-dd"),
                RequestDateEn = fingerPrintRequest.RequestDate.ToString("dd-MM-yyyy"),
                RequestTime = fingerPrintRequest.RequestTimeFormatted,

                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,

                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,

                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,

                EmployeeCode = employee.EmployeeCode.ToString(),

                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,

                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,

                SignatureLink = signatureLink,
            };
        }

        /// <summary>
        /// Lists signatures for the searched user as grid rows, with display names in the current
        /// UI language. An empty page raises `NotExistException` instead of returning an empty
        /// result.
        /// </summary>
        public PagingResult<FingerPrintRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto searchDto)
        {
            var filter = _mapper.Map<DAL.Workflow.Models.RequestSearchModel>(searchDto);

            var models = _unitOfWork.FingerPrintRequestSignatureRepo.GetFingerPrintRequestSignatureByUser(filter);

            var result = models.Select(p => new FingerPrintRequestSignatureGridDto
            {
                FingerPrintRequestId = p.FingerPrintRequestId,
                FingerPrintRequestSignatureId = p.FingerPrintRequestSignatureId,
                MainType = p.FingerPrintRequestCodeNavigation.MainType,
                EmployeeId = p.FingerPrintRequestCodeNavigation.EmployeeId,
                RequestDate = p.FingerPrintRequestCodeNavigation.RequestDate,
                EmployeeName = (int)ApplicationContext.AppConfiguration.CurrentLanguage == (int)Languages.Arabic
                                    ? p.FingerPrintRequestCodeNavigation.EmployeeCodeNavigation.ArabicName : p.FingerPrintRequestCodeNavigation.EmployeeCodeNavigation.Name,
                FingerPrintTypeName = (int)ApplicationContext.AppConfiguration.CurrentLanguage == (int)Languages.Arabic
                                    ? p.FingerPrintRequestCodeNavigation.FingerPrintTypeCodeNavigation.Arabic_Name : p.FingerPrintRequestCodeNavigation.FingerPrintTypeCodeNavigation.Name,
                RequestStatusName = (int)ApplicationContext.AppConfiguration.CurrentLanguage == (int)Languages.Arabic
                                    ? p.FingerPrintRequestCodeNavigation.WfRequestStatus.RequestStatusName : p.FingerPrintRequestCodeNavigation.WfRequestStatus.RequestStatusNameEn,
                DepartmentApproval = p.FingerPrintRequestCodeNavigation.DepartmentApproval,
                DepartmentApprovalName = (int)ApplicationContext.AppConfiguration.CurrentLanguage == (int)Languages.Arabic
                                    ? p.FingerPrintRequestCodeNavigation.WfRequestStatus.RequestStatusName : p.FingerPrintRequestCodeNavigation.WfRequestStatus.RequestStatusNameEn,
                Direction = p.FingerPrintRequestCodeNavigation.Direction,
                Approved = p.Approved,
                RecordAddDate = p.FingerPrintRequestCodeNavigation.RecordAddDate,
                RequestTime = p.FingerPrintRequestCodeNavigation.RequestTime,
                Notes = p.FingerPrintRequestCodeNavigation.Notes,
                HaveAnyApproval = p.Approved != (byte)RequestStatus.UnderProcedure,
                SignatureApprove = p.Approved,
                SignatureComment = p.SignatureComment,
                StepNumber = p.StepNumber
            });

            // Paging is applied to the projected rows. The check below reacts to a `Count` of zero
            // or less on the paged result.
            var pageResult = result.ToPagingResult(searchDto.PagingRequest);
            if (pageResult.Count <= 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            return pageResult;
        }

        /// <summary>
        /// Also used by `ValidateSaveSignature`, which relies on the mapped `Turn` and `UserId`.
        /// </summary>
        public FingerPrintRequestSignatureDto GetSignatureById(long fingerPrintRequestSignatureId)
        {
            var model = _unitOfWork.FingerPrintRequestSignatureRepo.GetSignatureById(fingerPrintRequestSignatureId);

            return _mapper.Map<FingerPrintRequestSignatureDto>(model);
        }

        public List<FingerPrintRequestDto> GetRequestHistory(RequestSearchDto requestSearchDto)
        {
            var filter = _mapper.Map<DAL.Workflow.Models.RequestSearchModel>(requestSearchDto);

            return _mapper.Map<List<FingerPrintRequestDto>>(_unitOfWork.FingerPrintRequestSignatureRepo.GetRequestHistory(filter));
        }

        /// <summary>
        /// Uses the same history query as `GetRequestHistory` but keeps only the employee, date and
        /// department outcome, with the status name in the current language.
        /// </summary>
        public IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto)
        {
            var filter = _mapper.Map<DAL.Workflow.Models.RequestSearchModel>(requestSearchDto);

            return _unitOfWork.FingerPrintRequestSignatureRepo.GetRequestHistory(filter).Select(p => new EmployeeRequestHistoryDto
            {
                EmployeeCode = p.EmployeeId,
                RequestDate = p.RequestDate,
                DepartmentApproval = p.DepartmentApproval,
                DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WfRequestStatus.RequestStatusName : p.WfRequestStatus.RequestStatusNameEn,
            }).ToList();
        }

        /// <summary>
        /// Builds the mobile template for the notification's current `NotificationTemplateCode` and
        /// request type. It renders both English and Arabic bodies with one field set, and with no
        /// receiver, so receiver names are empty.
        /// </summary>
        private MobileNotificationTemplateDto GetNotificationTemplateForRequest(FingerPrintRequestDto fingerPrintRequest, FirebaseNotificationCommenDto firebaseNotification)
        {

            var typeOther =
                _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)UserType.FingerPrintDataEntry, firebaseNotification.CurrentUserCode);
            var signatoryEmployee = GetEmployeeByUserType(typeOther, (int)UserType.FingerPrintDataEntry, firebaseNotification.CurrentUserCode);
            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(fingerPrintRequest.EmployeeId,
                   DAL.Workflow.ApplicationContext.AppConfiguration.CurrentLanguage);
            var mobileNotificationTemplate = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest((int)firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            var mobileNotificationTemplateDto = _mapper.Map<MobileNotificationTemplateDto>(mobileNotificationTemplate);
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((short)RequestType.ExternalFingerPrint);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);
            var templateFields = GetTemplateFields(GetSignatureLink(requestTypeDto, fingerPrintRequest.FingerPrintRequestId.GetValueOrDefault()), fingerPrintRequest, signatoryEmployee, null, employee);
            mobileNotificationTemplateDto.Body = _razorTemplateEngine.RazorParse(mobileNotificationTemplateDto.Body, templateFields);
            mobileNotificationTemplateDto.Arabic_Body = _razorTemplateEngine.RazorParse(mobileNotificationTemplateDto.Arabic_Body, templateFields);

            return mobileNotificationTemplateDto;
        }
        /// <summary>
        /// For each signature id, the stored row is loaded and overwritten with the supplied date,
        /// time, turn, decision and comment. It is then run through the full `SaveSignature`, so
        /// the same validation and follow-up steps apply.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            foreach (var sig in signatureIdz)
            {
                try
                {
                    var requestSignature = _unitOfWork.FingerPrintRequestSignatureRepo.GetSignatureById((long)sig);
                    // `LogData` is set per signature and attributed to that signature's owner
                    // before `SaveSignature` copies it into the unit of work.
                    LogData = HeaderData.CreateAutoApproveRequestLogData(requestSignature.UserId, (int)AppActions.AutoApproveSignature);
                    requestSignature.SignatureDate = signature.SignatureDate;
                    requestSignature.SignatureTime = signature.SignatureTime;
                    requestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                    requestSignature.Turn = signature.Turn;
                    requestSignature.Approved = signature.Approved;
                    requestSignature.SignatureComment = signature.SignatureComment;


                    var workLeavesHalfDaySignatureDto = _mapper.Map<FingerPrintRequestSignature, FingerPrintRequestSignatureDto>(requestSignature);
                    // An exception for one id is caught so the loop moves on to the next;
                    // signatures saved earlier stay committed.
                    this.SaveSignature(workLeavesHalfDaySignatureDto);
                }
                catch (Exception)
                {
                }
            }

        }
    }

}
