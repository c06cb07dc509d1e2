/*
 * Records one user's signature on an overtime request, checks that signature against its stored
 * turn and owner, and then runs what follows it: an optional final-approval signature chain,
 * payroll sync, emails and mobile push notifications. SaveSignature is the central path:
 * ValidateSaveSignature runs first, the repository saves the signature and returns the next user
 * to sign, the unit of work is committed, and only then are payroll sync, mail and notifications
 * attempted. The WFOverTimeFinalRequired configuration flag is read again in each method that
 * needs it. It decides whether a department-approved request moves into a final-approval track or
 * syncs with payroll directly. FixSaveFinalOverTime and AutoApprovedSignature are batch entry
 * points: they reuse the same final-chain builder and SaveSignature, and catch failures one item
 * at a time. The remaining public methods read signature grids and request history for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using DAL.Workflow;
using Models.Workflow;
using DALTATO.ExtensionMethods.Paging;
using System.Data.SqlClient;
using Dapper;
using System.Data;
using SharedKernel.Global.Dto;
using DAL.Workflow.Entities;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using Models.Workflow.Resource;
using Models.Workflow.AdministrativeRequests.Resource;
using Models.Workflow.AdministrativeRequests.Dto;
using DAL.Workflow.Models;
using Models.Workflow.BasicData.Dto;
using BLL.Workflow.Helper;
using DAL.Workflow.EntitiesConfig.AdministrativeRequests;
using System.Linq.Expressions;
using DAL.Workflow.Entities.AdministrativeRequests;
using Models.Workflow.General;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    /// <summary>
    /// Signature workflow service for overtime requests. Every read and write goes through the
    /// single IUnitOfWork, and saved rows are committed by explicit Commit calls in the entry
    /// methods.
    /// </summary>
    public class OverTimeRequestSignaturesAppService : WFCommonRequestFunctions, BLL.Workflow._IAppServices.AdministrativeRequests.IOverTimeRequestSignaturesAppService
    {
        /// <summary>
        /// Maps between signature and request entities and their DTOs, and maps template entities
        /// to template DTOs.
        /// </summary>
        private readonly IMapper _mapper;
        /// <summary>
        /// Every repository call in this class goes through it. LogData is copied onto it at the
        /// start of each write path.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// The same unit of work and mapper are passed to the WFCommonRequestFunctions base and
        /// also stored here, so both work through the same instances.
        /// </summary>
        public OverTimeRequestSignaturesAppService(
            IUnitOfWork unitOfWork,
            IMapper mapper,
            BLL.Workflow.Helper.IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Throws a CustomException for the first rule the incoming signature breaks. It returns
        /// normally only when the closing check passes, the after-track mail recipients resolve,
        /// the comment rules for the chosen action hold, and the stored signature is currently this
        /// user's open turn. Action codes used here: 0 pending, 1 approve, 2 refuse, 3 inverse.
        /// </summary>
        private void ValidateSaveSignature(OverTimeRequestSignatureDto dto)
        {
            // The request is loaded only for its RequestDate, which the closing-period check
            // needs.
            var overTimeRequest = this._unitOfWork.OverTimeRequestRepo.GetById(dto.OverTimeRequestId);

            ValidateClosingRequest((int)RequestType.OverTimeRequest, overTimeRequest.RequestDate, dto.UserId);
            // Runs before the comment checks, so a missing after-track recipient is reported even
            // when the comment is also invalid.
            CheckSendEmailAfterTrackToUserType(dto);
            // A refusal without a comment is rejected only when the overtime request type's
            // setting makes the refusal comment mandatory. If a comment is present, the chain
            // falls through every branch.
            if (dto.Approved == 2 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (_unitOfWork.WfCommenRepo.CheckSignatureRefusedComentMandatory((int)RequestType.OverTimeRequest))
                {
                    throw new CustomException(WorkflowCommonRes.MsgSignatureRefusedComentMandatory);
                }
            }
            else if (dto.Approved == 1 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                // Same rule for approval, driven by its own per-type setting.
                if (_unitOfWork.WfCommenRepo.CheckSignatureApprovedComentMandatory((int)RequestType.OverTimeRequest))
                {
                    throw new CustomException(WorkflowCommonRes.MsgSignatureApprovedComentMandatory);
                }
            }
            else if (dto.Approved == 3 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                // An inverse always needs a comment; no configuration is consulted.
                throw new CustomException(WorkflowCommonRes.SignatureCommentInverseRequired);
            }
            else if (dto.Approved == 0)
            {
                // Pending is not an action a signer may submit.
                throw new CustomException(WorkflowCommonRes.ApprovedActionCantBePending);
            }


            // Reloads the stored signature by id; a null id becomes 0 through GetValueOrDefault.
            // The turn and owner checks below use the stored Turn and UserId, not values sent in
            // dto.
            OverTimeRequestSignatureDto overTimeRequestSignature = GetSignatureById(dto.OverTimeRequestSignatureId.GetValueOrDefault());

            // Order matters: a signature that was already acted on, or that is not open yet, is
            // reported before an owner mismatch.
            if (overTimeRequestSignature.Turn.GetValueOrDefault() == (byte)SignatureTurn.Approved)
            {
                throw new CustomException(WorkflowCommonRes.SignatureActionTaken);
            }
            else if (overTimeRequestSignature.Turn.GetValueOrDefault() == (byte)SignatureTurn.NotPending)
            {
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingYourTurn);
            }
            else if (overTimeRequestSignature.UserId != dto.UserId)
            {
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingInThisUser);
            }
        }
        /// <summary>
        /// Enforced only when final approval is not required and the overtime request type has
        /// email notifications on. If the signature being saved sits at the highest step of the
        /// request's chain, every user type listed in the track's SendEmailAfterTrackToUserTypes
        /// must resolve to an employee. Otherwise saving is refused, unless the track sets
        /// SkippSendEmailAfterTrack.
        /// </summary>
        private void CheckSendEmailAfterTrackToUserType(OverTimeRequestSignatureDto dto)
        {
            // Convert.ToBoolean turns the stored parameter into the flag. The same key is read
            // this way in several methods rather than being cached.
            bool wfOverTimeFinalRequired = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(DAL.Workflow.ConfigurationParameters.WFOverTimeFinalRequired)));
            if (!wfOverTimeFinalRequired)
            {
                var overtimeRequest = _unitOfWork.OverTimeRequestRepo.GetById(dto.OverTimeRequestId);
                if (_unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.OverTimeRequest).SendEmailNotification)
                {
                    // Highest step among all signatures of the request. If this signature's step
                    // equals it, the signer is the last one in the department chain. Example: with
                    // steps 1, 2, 3, a signature at step 3 triggers the recipient check and one at
                    // step 2 does not.
                    var maxStepNumber = overtimeRequest.WfOverTimeRequestSignatures.Select(x => x.StepNumber).Max();
                    // The signature id must belong to this request for its step number to be
                    // found.
                    var stepNumberSign = overtimeRequest.WfOverTimeRequestSignatures.FirstOrDefault(x => x.OverTimeRequestSignatureId == dto.OverTimeRequestSignatureId).StepNumber;
                    if (maxStepNumber == stepNumberSign && !string.IsNullOrEmpty(overtimeRequest.TrackCodeNavigation.SendEmailAfterTrackToUserTypes))
                    {
                        // The stored value is comma-separated integers, so "4,7" becomes [4, 7].
                        // int.Parse throws on any non-numeric entry, and that exception surfaces
                        // as a failed save.
                        var userTypes = overtimeRequest.TrackCodeNavigation.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();

                        foreach (var userType in userTypes)
                        {
                            // Each user type is resolved relative to the request's own employee.
                            var empType = _unitOfWork.EmployeeRepo.GetEmployeeType(overtimeRequest.EmployeeId, userType);
                            var employee = GetEmployeeByUserType(empType, userType, null);
                            if (employee == null && !overtimeRequest.TrackCodeNavigation.SkippSendEmailAfterTrack)
                            {
                                throw new CustomException(WorkflowCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Batch pass over requests that are department-approved (1) but still have FinalApproval 0
        /// and no final signatures. For each one it builds the final chain the same way
        /// SaveSignature does. Each request is committed separately. An exception for one request
        /// is caught and ignored, so a bad track or missing user leaves that request as it was and
        /// the loop moves on.
        /// </summary>
        public void FixSaveFinalOverTime()
        {
            // LogData must be on the unit of work before any Commit inside the loop.
            _unitOfWork.LogData = LogData;
            // Materialized up front, so the loop works on a fixed list while it commits.
            List<OverTimeRequest> allFinalOts = _unitOfWork.OverTimeRequestRepo.GetAllQueryable().Where(x => x.DepartmentApproval == 1 && x.FinalApproval == 0).ToList();
            foreach (var onlyDeptOt in allFinalOts)
            {
                try
                {
                    var mails = _unitOfWork.OverTimeRequestFinalSignatureRepo.GetOverTimeRequestsFinalSignatures(onlyDeptOt.OverTimeRequestId).ToList();
                    // Requests that already have final signatures are left alone, so running this
                    // again does not create duplicate rows.
                    if (mails.Count == 0)
                    {
                        var userIdzFinal = new List<int>();
                        // Reloaded through the queryable path, as in SaveSignature, before being
                        // passed to the final-chain builder.
                        OverTimeRequest entity = _unitOfWork.OverTimeRequestRepo.GetByIdAsQueryable(onlyDeptOt.OverTimeRequestId).FirstOrDefault();
                        bool wfOverTimeFinalRequired = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(DAL.Workflow.ConfigurationParameters.WFOverTimeFinalRequired)));
                        int trackCode = entity.FinalApprovalTrackCode.GetValueOrDefault();
                        // Final approval is required but the request has no final track, so there
                        // is nothing to build. Unlike SaveSignature, this path skips the request
                        // instead of throwing.
                        if (wfOverTimeFinalRequired && entity.DepartmentApproval == 1 && trackCode == 0)
                        {
                            continue;//not found track 
                        }
                        var lstMailAddresses = new List<EmployeeDto>();
                        if (wfOverTimeFinalRequired && trackCode > 0)
                        {
                            // The mail list and user ids it returns are not used here, so this
                            // pass sends no mail or notification.
                            SaveOverTimeRequestFinalSignatures(entity, out lstMailAddresses, out userIdzFinal);
                        }
                        // Commit runs per request, so earlier successes stay saved if a later
                        // request throws. It also runs when the flag is off and nothing new was
                        // added.
                        _unitOfWork.Commit();

                    }

                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Saves one signing action and returns the next signer's user code, or 0 when the
        /// repository reports none. Order of steps: validate; stamp time, Hijri date and turn; save
        /// through the repository; reload the request; optionally build the final chain; commit;
        /// sync payroll; then send mail and push notifications inside a try, so their failure
        /// neither fails nor undoes the committed save.
        /// </summary>
        public int SaveSignature(OverTimeRequestSignatureDto dto)
        {
            _unitOfWork.LogData = LogData;
            ValidateSaveSignature(dto);
            // The time is the clock part of SignatureDate as 24-hour text, e.g. 14:05:09. A null
            // SignatureDate yields DateTime.MinValue and so 00:00:00.
            dto.SignatureTime = dto.SignatureDate.GetValueOrDefault().ToString("HH:mm:ss");
            // Stores the Hijri form of the same signature date next to the Gregorian one.
            dto.SignatureDateHijri = Helper.DateUtilities.ConvertDateToHijri(dto.SignatureDate.GetValueOrDefault(), (int)DateType.Hijri);
            // Marks the signature as acted on; ValidateSaveSignature checks this state to reject a
            // second attempt on it.
            dto.Turn = (int)SignatureTurn.Approved;

            int userCode = 0;
            int actionBy = 0;
            long signatureId = 0;
            List<int> userIdzFinal = new List<int>();
            var entityOverTime = _mapper.Map<OverTimeRequestSignature>(dto);
            // The repository returns the next signer's user code and writes an id into
            // signatureId. A signatureId of 0 is one of the conditions for building the final
            // chain below.
            userCode = _unitOfWork.OverTimeRequestSignatureRepo.SaveSignature(entityOverTime, DAL.Workflow.RequestType.OverTimeRequest, out signatureId);

            // Read after the repository save. Its DepartmentApproval and FinalApprovalTrackCode
            // drive the rest of the method.
            var overTimeRequest = _unitOfWork.OverTimeRequestRepo.GetByIdAsQueryable(dto.OverTimeRequestId).FirstOrDefault();
            // This DTO is taken before Commit and reused for payroll sync, mail and notifications.
            var overTimeRequestDto = _mapper.Map<OverTimeRequestDto>(overTimeRequest);

            bool wfOverTimeFinalRequired = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(DAL.Workflow.ConfigurationParameters.WFOverTimeFinalRequired)));
            int trackCode = overTimeRequest.FinalApprovalTrackCode.GetValueOrDefault();
            // The request is department-approved and final approval is required, but no final
            // track is set. This throws before Commit is reached in this call.
            if (wfOverTimeFinalRequired && overTimeRequest.DepartmentApproval == 1 && trackCode == 0)
            {
                throw new CustomException(OverTimeRequestRes.MsgOverTimeRequestFinalApprovalTrack);//not found track 
            }
            var lstMailAddresses = new List<EmployeeDto>();
            // The final chain is built only for an approval (1), with signatureId 0 and a final
            // track present.
            if (wfOverTimeFinalRequired && dto.Approved == 1 && signatureId == 0 && trackCode > 0)
            {
                SaveOverTimeRequestFinalSignatures(overTimeRequest, out lstMailAddresses, out userIdzFinal);
                // SaveOverTimeRequestFinalSignatures adds exactly one entry (the first final
                // signer or their delegate) before it returns, so FirstOrDefault is not null here.
                actionBy = lstMailAddresses.FirstOrDefault().UserId;//only first mail
            }
            _unitOfWork.Commit();

            // Sits outside the try, so a payroll sync error reaches the caller even though the
            // signature is already committed.
            SyncOverTimeRequestWithPayRoll(overTimeRequestDto);
            try
            {
                // Returns the user ids that got after-track mail; they are reused as
                // UsersNotifAfterTrack in the push payload.
                var userIdzNotifAfterTrack = SendMail(dto, userCode, overTimeRequestDto);

                // Same condition as the final-chain build, so the final mail goes out only when
                // lstMailAddresses and actionBy were filled.
                if (wfOverTimeFinalRequired && dto.Approved == 1 && signatureId == 0 && trackCode > 0)
                {
                    SendMailFinal(overTimeRequestDto, actionBy, lstMailAddresses, EmailTemplateCodes.OverTimeMailFinal);
                }
                //firebase
                int stepNumber = _unitOfWork.OverTimeRequestSignatureRepo.GetSignatureStepNumber(signatureId);
                // RequestStatus is Pending while another signer remains (userCode > 0). Otherwise
                // it carries this action's own code: a last approval reports 1, a refusal 2, an
                // inverse 3.
                var firebaseNotification = new FirebaseNotificationCommenDto
                {
                    RequestType = (byte)RequestType.OverTimeRequest,
                    NextUserId = userCode,
                    AddBy = overTimeRequest.RecordAddBy,
                    EmployeeCode = overTimeRequest.EmployeeId,
                    RequestDate = overTimeRequest.RequestDate,
                    UsersNotifAfterTrack = userIdzNotifAfterTrack,
                    CurrentUserCode = dto.UserId,
                    MailingList = lstMailAddresses,
                    NotificationTemplateCode = GetNotificationTemplateForRequest(dto.Approved, (int)DAL.Workflow.RequestType.OverTimeRequest),
                    FirebaseRequestDataDto = new FirebaseRequestDataDto
                    {
                        RequestId = dto.OverTimeRequestId,
                        SignatureId = signatureId,
                        StepNumber = stepNumber,
                        RequestStatus = userCode > 0 ? (byte)AdministrativeRequestSignatureType.Pending : dto.Approved, // 2 = refused, 3 = inverse
                        RequestType = (byte)RequestType.OverTimeRequest,
                    }
                };
                SendFirebaseNotification(overTimeRequestDto, firebaseNotification);
                // This condition is wider than the build condition: it also holds when this action
                // is not an approval or signatureId is non-zero. The recipients come from
                // userIdzFinal, which stays empty unless the chain was built in this call.
                if (wfOverTimeFinalRequired && overTimeRequest.DepartmentApproval == 1 && trackCode > 0)
                {
                    // This notification points at the request's first final signature, not at the
                    // department signature just saved.
                    long firstSignIdForNotif = _unitOfWork.OverTimeRequestFinalSignatureRepo.GetSignatureIdForNotificationFirstSign(dto.OverTimeRequestId);
                    //DepartmentApproval (old flow) plus Final signatures (after department only and final track found) now 
                    var finalFirebaseNotification = new FirebaseNotificationCommenDto
                    {
                        RequestType = (int)RequestType.OverTimeRequestFinal,
                        NextUserId = userCode,
                        AddBy = overTimeRequest.RecordAddBy,
                        EmployeeCode = overTimeRequest.EmployeeId,
                        RequestDate = overTimeRequest.RequestDate,
                        CurrentUserCode = dto.UserId,
                        userIdFinal = userIdzFinal,
                        NotificationTemplateCode = GetNotificationTemplateForRequest(dto.Approved, (int)DAL.Workflow.RequestType.OverTimeRequestFinal),
                        FirebaseRequestDataDto = new FirebaseRequestDataDto
                        {
                            RequestId = dto.OverTimeRequestId,
                            SignatureId = firstSignIdForNotif,
                            RequestStatus = userCode > 0 ? (byte)AdministrativeRequestSignatureType.Pending : dto.Approved, // 2 = refused, 3 = inverse
                            RequestType = (int)RequestType.OverTimeRequestFinal,
                        }
                    };
                    SendFirebaseNotificationForFinalSig(overTimeRequestDto, finalFirebaseNotification);

                }
                //end firebase
            }
            catch (Exception)
            {
            }
            return userCode;
        }
        /// <summary>
        /// Syncs with payroll directly only when department approval is 1 and final approval is not
        /// configured. With final approval on, this method does nothing.
        /// </summary>
        private void SyncOverTimeRequestWithPayRoll(OverTimeRequestDto overTimeRequestDto)
        {
            bool wfOverTimeFinalRequired = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(DAL.Workflow.ConfigurationParameters.WFOverTimeFinalRequired)));
            if (overTimeRequestDto.DepartmentApproval != 1 || wfOverTimeFinalRequired)
            {
                return;
            }
            RequestsSignatureModel requestModel = new RequestsSignatureModel
            {
                MainType = (byte)overTimeRequestDto.MainType,
                RequestCode = overTimeRequestDto.OverTimeRequestId,
                RequestTypeCode = (int)DAL.Workflow.RequestType.OverTimeRequest
            };
            SyncWithPayRollRepo(requestModel);
        }
        /// <summary>
        /// Maps an action code and a request type to a notification template code: approve, refuse,
        /// or any other code (handled as inverse). Each has a department (OverTimeRequest) variant
        /// and a final variant. Example: Approved 2 with OverTimeRequestFinal returns
        /// OverTimeFinalRefused; Approved 0 with OverTimeRequest returns OverTimeInverse.
        /// </summary>
        private int GetNotificationTemplateForRequest(byte Approved, int requestType)
        {
            if (Approved == (byte)AdministrativeRequestSignatureType.Approve)
            //1 approved, 2 is refused, 3 is inverse
            {
                if ((int)RequestType.OverTimeRequest == requestType)
                {
                    return NotificationTemplatesCodes.OverTimeApproved;
                }
                return NotificationTemplatesCodes.OverTimeFinalApproved;
            }
            else if (Approved == (byte)AdministrativeRequestSignatureType.Refused)
            //1 approved, 2 is refused, 3 is inverse
            {
                if ((int)RequestType.OverTimeRequest == requestType)
                {
                    return NotificationTemplatesCodes.OverTimeRefused;
                }
                return NotificationTemplatesCodes.OverTimeFinalRefused;

            }
            else
            {
                if ((int)RequestType.OverTimeRequest == requestType)
                {
                    return NotificationTemplatesCodes.OverTimeInverse;
                }
                return NotificationTemplatesCodes.OverTimeFinalInverse;
            }
        }

        /// <summary>
        /// Sends the final-approval mail. The first address fills both the signatory and the
        /// receiver fields, and the request type OverTimeRequestFinal ties the mail to the final
        /// flow.
        /// </summary>
        private void SendMailFinal(OverTimeRequestDto overTimeRequest, int actionBy, List<EmployeeDto> lstMailAddresses, EmailTemplateCodes emailTemplateCodes)
        {
            SendCommonMailDto commonMailDto = new SendCommonMailDto
            {
                EmailTemplateDto = GetEmailTemplateForFinalRequest(overTimeRequest, (byte)emailTemplateCodes, lstMailAddresses.FirstOrDefault(), lstMailAddresses.FirstOrDefault()),
                ActionBy = actionBy,
                lstMailAddresses = lstMailAddresses,
                RequestId = overTimeRequest.OverTimeRequestId.GetValueOrDefault(),
                TrackCode = overTimeRequest.TrackCode,
                RequestTypeId = (int)RequestType.OverTimeRequestFinal
            };
            SendRequestMail(commonMailDto);
        }
        /// <summary>
        /// Builds the final-approval email from the OverTimeRequestFinal template chosen by the
        /// employee's level code. It fills SignatureLinkFinal instead of the ordinary
        /// SignatureLink.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForFinalRequest(OverTimeRequestDto overTimeRequest, byte emptype, EmployeeDto signatoryEmployee, EmployeeDto receiverUser)
        {
            // Employee details are fetched in the current UI language; they feed both the template
            // fields and the subject suffix.
            var Employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(overTimeRequest.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage);
            var templates = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailTemplateTypes.OverTimeRequestFinal, Employee.LevelCode.GetValueOrDefault()));

            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.OverTimeRequestFinal);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);
            // A third argument of 0 is passed for the final link; GetEmailTemplateForRequest uses
            // the two-argument form.
            string signatureLink = GetSignatureLink(requestTypeDto, overTimeRequest.OverTimeRequestId.GetValueOrDefault(), 0);

            var templateFields = new OverTimeRequestFields
            {
                EmployeeName = Employee.English_Name,
                EmployeeNameAr = Employee.Arabic_Name,
                DepartmentName = Employee.DepartmentName,
                DepartmentNameAr = Employee.DepartmentNameAr,
                SectionName = Employee.SectionName,
                SectionNameAr = Employee.SectionNameAr,

                RequestDate = overTimeRequest.RequestDate.ToString("yyyy-MM-dd"),
                RequestDateEn = overTimeRequest.RequestDate.ToString("dd-MM-yyyy"),

                TotalMinutes = overTimeRequest.MinutesCount.ToString(),
                TotalHours = overTimeRequest.HoursCount.ToString(),

                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                //reject / approve link 
                SignatureLinkFinal = signatureLink,

            };

            // The body is rendered through Razor with the field object as its model.
            // MessageTemplate is optional: when present it is rendered and then stripped of HTML
            // into plain text.
            templates.Body = templates.Body.RazorParse(templateFields);
            if (!string.IsNullOrEmpty(templates.MessageTemplate))
            {
                templates.MessageTemplate = templates.MessageTemplate.RazorParse(templateFields);
                templates.MessageTemplate = templates.MessageTemplate.HTMLStripper();
            }
            // SubjectAppendCode adds the employee's Arabic or English name after a space. Any
            // other code adds only a trailing space.
            if (templates.SubjectAppendCode.HasValue)
            {
                string appendOnObjectet = string.Empty;

                switch (templates.SubjectAppendCode)
                {
                    case (byte)SubjectAppendItems.EmployeeAr:
                        appendOnObjectet = Employee.Arabic_Name;
                        break;
                    case (byte)SubjectAppendItems.EmployeeEn:
                        appendOnObjectet = Employee.English_Name;
                        break;
                }
                templates.Subject = templates.Subject + " " + appendOnObjectet;
            }
            return templates;
        }
        /// <summary>
        /// Sends the department-flow mails for this action only when SendMailData.IsSendMail is
        /// set; otherwise it returns an empty list. The ids it returns come from
        /// SendSignaturedMail.
        /// </summary>
        private List<int> SendMail(OverTimeRequestSignatureDto dto, int userCode, OverTimeRequestDto requestDto)
        {
            List<int> userIdz = new List<int>();
            if (SendMailData.IsSendMail)
            {
                // Resolves the signer (dto.UserId) to an employee record so templates can show the
                // signatory's name.
                var empType = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)EmployeeType.User, dto.UserId);
                var employee = GetEmployeeByUserType(empType, (int)EmployeeType.User, dto.UserId);
                bool wfOverTimeFinalRequired = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(DAL.Workflow.ConfigurationParameters.WFOverTimeFinalRequired)));

                EmailTemplateDto emailTemplateAfterTrack = new EmailTemplateDto();
                // Once the request's department status is no longer pending, an extra after-track
                // mail is prepared. It uses the track's approved template code when the status is
                // Approve and its refused template code otherwise.
                if (requestDto.DepartmentApproval != (byte)AdministrativeRequestSignatureType.Pending)
                {
                    int? emailTemplateCode = requestDto.DepartmentApproval == (byte)AdministrativeRequestSignatureType.Approve ? requestDto.TrackCodeNavigation.EmailUserTypeAfterTrackTemplateCode : requestDto.TrackCodeNavigation.EmailUserTypeRefusedAfterTrackTemplateCode;
                    emailTemplateAfterTrack = GetEmailTemplateForRequest(requestDto, dto.Approved, employee, null, emailTemplateCode);
                }

                // emailTemplate describes this action. sendingEmailTemplate uses the Pending code,
                // which selects the new-request template, for the next signer, and is null when
                // userCode is 0.
                SignatureMailDto commonMailDto = new SignatureMailDto
                {
                    EmployeeId = requestDto.EmployeeId,
                    RequestCreatedBy = requestDto.RecordAddBy,
                    NextUserTrackCode = userCode,
                    UserId = dto.UserId,
                    RequestId = requestDto.OverTimeRequestId.GetValueOrDefault(),
                    RequestTypeId = (int)RequestType.OverTimeRequest,
                    TrackCode = requestDto.TrackCode,
                    Approved = (int)dto.Approved,
                    IsHaveFinal = wfOverTimeFinalRequired,
                    emailTemplateAfterTrack = emailTemplateAfterTrack,
                    DepartmentApproval = (int)requestDto.DepartmentApproval,
                    emailTemplate = GetEmailTemplateForRequest(requestDto, dto.Approved, employee, null),
                    sendingEmailTemplate = userCode > 0 ? GetEmailTemplateForRequest(requestDto, (byte)AdministrativeRequestSignatureType.Pending, employee, null) : null,
                };
                userIdz = SendSignaturedMail(commonMailDto);

            }
            return userIdz;
        }

        /// <summary>
        /// emptype holds an action code here: Pending and Inverse both select the new-request
        /// template, Approve and Refused select their own, and Final selects the final mail. Any
        /// other code leaves an empty template object. A supplied afterTrackEmailTemplateCode
        /// replaces whatever template the switch picked.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForRequest(OverTimeRequestDto overTimeRequest, byte emptype, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, int? afterTrackEmailTemplateCode = null)
        {
            var Employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(overTimeRequest.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage);

            EmailTemplateDto templates = new EmailTemplateDto();
            switch (emptype)
            {
                case (byte)AdministrativeRequestSignatureType.Pending:
                case (byte)AdministrativeRequestSignatureType.Inverse:
                    templates = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailTemplateTypes.NewOverTimeRequest, Employee.LevelCode.GetValueOrDefault()));
                    break;
                case (byte)AdministrativeRequestSignatureType.Approve:
                    templates = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailTemplateTypes.OverTimeRequestApproved, Employee.LevelCode.GetValueOrDefault()));
                    break;
                case (byte)AdministrativeRequestSignatureType.Refused:
                    templates = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailTemplateTypes.OverTimeRequestRefused, Employee.LevelCode.GetValueOrDefault()));
                    break;
                case (byte)AdministrativeRequestSignatureType.Final:
                    templates = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailTemplateTypes.OverTimeMailFinal, Employee.LevelCode.GetValueOrDefault()));
                    break;
            }
            if (afterTrackEmailTemplateCode.HasValue)
            {
                templates = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplateByCode(afterTrackEmailTemplateCode.GetValueOrDefault()));
            }
            // The signature link is always built for the OverTimeRequest type.
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.OverTimeRequest);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);
            string signatureLink = GetSignatureLink(requestTypeDto, overTimeRequest.OverTimeRequestId.GetValueOrDefault());
            // Shares GetTemplateFields with the push-notification path, so mails and notifications
            // expose the same placeholders.
            var templateFields = GetTemplateFields(signatureLink, overTimeRequest, signatoryEmployee, receiverUser, Employee);
            templates.Body = templates.Body.RazorParse(templateFields);
            if (!string.IsNullOrEmpty(templates.MessageTemplate))
            {
                templates.MessageTemplate = templates.MessageTemplate.RazorParse(templateFields);
                templates.MessageTemplate = templates.MessageTemplate.HTMLStripper();
            }
            // Same subject suffix rule as the final-mail template.
            if (templates.SubjectAppendCode.HasValue)
            {
                string appendOnObjectet = string.Empty;

                switch (templates.SubjectAppendCode)
                {
                    case (byte)SubjectAppendItems.EmployeeAr:
                        appendOnObjectet = Employee.Arabic_Name;
                        break;
                    case (byte)SubjectAppendItems.EmployeeEn:
                        appendOnObjectet = Employee.English_Name;
                        break;
                }
                templates.Subject = templates.Subject + " " + appendOnObjectet;
            }
            return templates;
        }

        /// <summary>
        /// Returns one page of signatures assigned to the searching user, sorted by request date.
        /// It then adds per-row duplicate flags and totals, computed only from the rows on that
        /// page.
        /// </summary>
        public PagingResult<OverTimeRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto searchDto)
        {
            var requestSearchModel = _mapper.Map<RequestSearchModel>(searchDto);
            requestSearchModel.SetSortByCustomColumn(nameof(OverTimeRequestSignatureGridDto.RequestDate));
            var query = _unitOfWork.OverTimeRequestSignatureRepo.GetOverTimeRequestSignaturesByUser(requestSearchModel);

            // Every overtime request is loaded into memory once, for the duplicate check after
            // paging.
            List<OverTimeRequest> overTimeRequestsAllList = _unitOfWork.OverTimeRequestRepo.GetAllQueryable().ToList();
            bool canShowCost = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(DAL.Workflow.ConfigurationParameters.WFCanShowCost)));

            // Employee codes the searching user has full access to. Cost is filled only for these
            // employees and only when WFCanShowCost is on; otherwise it is 0.
            var finicalEmployeeCodes = _unitOfWork.WfCommenRepo.GetEmployeeCodesFullOptionByUserCode(requestSearchModel.SrchUserId.GetValueOrDefault());

            // The projection runs on the repository query before paging. Names follow the current
            // language; null times, counts and costs default to zero; IsInverse is true when an
            // inverse comment exists.
            var signaturesList = query.Select(p => new OverTimeRequestSignatureGridDto
            {
                OverTimeRequestId = p.OverTimeRequestCodeNavigation.OverTimeRequestId,
                EmployeeId = p.OverTimeRequestCodeNavigation.EmployeeId,
                EmployeeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.ArabicName : p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.Name,

                DepartmentApproval = p.OverTimeRequestCodeNavigation.DepartmentApproval,
                DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.OverTimeRequestCodeNavigation.WfRequestStatus.RequestStatusName : p.OverTimeRequestCodeNavigation.WfRequestStatus.RequestStatusNameEn,

                HRApproval = p.OverTimeRequestCodeNavigation.HRApproval,
                RecordAddDate = p.OverTimeRequestCodeNavigation.RecordAddDate,
                RequestDate = p.OverTimeRequestCodeNavigation.RequestDate,
                RequestReason = p.OverTimeRequestCodeNavigation.RequestReason,
                OvertimeEffectCode = p.OverTimeRequestCodeNavigation.OvertimeEffectCode ?? 0,
                HaveAnyApproval = p.Approved != 0,
                SignatureApprove = (int)p.Approved,
                OverTimeRequestSignatureId = p.OverTimeRequestSignatureId,

                Comment = p.SignatureComment,
                MinutesCount = p.OverTimeRequestCodeNavigation.MinutesCount,
                SectionCode = p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.SectionCode,
                SectionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.SectionCodeNavigation.ArabicName : p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.SectionCodeNavigation.Name,
                TimeFrom = p.OverTimeRequestCodeNavigation.TimeFrom ?? new TimeSpan(),
                TimeTo = p.OverTimeRequestCodeNavigation.TimeTo ?? new TimeSpan(),
                MinutesCountAfterFactor = p.OverTimeRequestCodeNavigation.MinutesCountAfterFactor ?? 0,
                Cost = canShowCost && finicalEmployeeCodes.Contains(p.OverTimeRequestCodeNavigation.EmployeeId) ? p.OverTimeRequestCodeNavigation.Cost ?? 0 : 0,
                HoursCount = p.OverTimeRequestCodeNavigation.HoursCount ?? 0,
                OverTimeTypeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.OverTimeRequestCodeNavigation.OvertimeTypeCodeNavigation.Arabic_Name : p.OverTimeRequestCodeNavigation.OvertimeTypeCodeNavigation.Name,
                MainType = p.OverTimeRequestCodeNavigation.MainType,
                RequestDateTo = p.OverTimeRequestCodeNavigation.RequestDateTo,
                SignatureCommentInverse = p.SignatureCommentInverse,
                StepNumber = p.StepNumber,
                IsInverse = string.IsNullOrEmpty(p.SignatureCommentInverse) ? false : true


            })
            .ToPagingResult(searchDto.PagingRequest);

            // In-memory pass over the page's items.
            signaturesList.Items.ForEach(x =>
            {
                // Flags a row when another non-refused request exists for the same employee with
                // the same RequestDate and RequestDateTo. The row's own request is excluded by id.
                x.IsDuplicatedRequest = overTimeRequestsAllList.Any(v => v.OverTimeRequestId != x.OverTimeRequestId && v.DepartmentApproval != (byte)AdministrativeRequestSignatureType.Refused && v.EmployeeId == x.EmployeeId
                && v.RequestDate == x.RequestDate && v.RequestDateTo == x.RequestDateTo);
                // Totals add up only rows on this page, so an employee whose rows span pages gets
                // per-page totals. Example: two rows for one employee with 1.5 and 2.25 hours give
                // TotalHours 3.75 on both rows. Cost and section totals work the same way, each
                // rounded to 2 places.
                x.TotalHours = Math.Round(signaturesList.Items.Where(v => v.EmployeeId == x.EmployeeId).ToList().Select(i => i.HoursCount).Sum(), 2);
                x.TotalCost = Math.Round(signaturesList.Items.Where(v => v.EmployeeId == x.EmployeeId).ToList().Select(i => i.Cost).Sum(), 2);
                x.TotalSectionCost = Math.Round(signaturesList.Items.Where(v => v.SectionCode == x.SectionCode).ToList().Select(i => i.Cost).Sum(), 2);
                x.TotalSectionHours = Math.Round(signaturesList.Items.Where(v => v.SectionCode == x.SectionCode).ToList().Select(i => i.HoursCount).Sum(), 2);
            });
            return signaturesList;
        }

        /// <summary>
        /// Maps the stored signature to its DTO; ValidateSaveSignature reads Turn and UserId from
        /// this result.
        /// </summary>
        public OverTimeRequestSignatureDto GetSignatureById(long overTimeRequestSignatureId)
        {
            return _mapper.Map<OverTimeRequestSignatureDto>(_unitOfWork.OverTimeRequestSignatureRepo.GetSignatureById(overTimeRequestSignatureId));
        }

        /// <summary>
        /// Passes the mapped search model to the repository and maps the matched requests to DTOs.
        /// </summary>
        public List<OverTimeRequestDto> GetRequestHistory(RequestSearchDto requestSearchDto)
        {
            var requestSearchModel = _mapper.Map<RequestSearchModel>(requestSearchDto);
            return _mapper.Map<List<OverTimeRequestDto>>(_unitOfWork.OverTimeRequestSignatureRepo.GetRequestHistory(requestSearchModel));
        }

        /// <summary>
        /// Builds a short status history. When IsFinal is exactly the string "true", the status
        /// shown is FinalApproval, named by a lookup in the full status list (the name is null if
        /// nothing matches). Any other value shows DepartmentApproval, named through the request's
        /// status navigation.
        /// </summary>
        public IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto)
        {
            var requestSearchModel = _mapper.Map<RequestSearchModel>(requestSearchDto);
            List<OverTimeRequest> result = _unitOfWork.OverTimeRequestSignatureRepo.GetRequestHistory(requestSearchModel);
            List<WfRequestStatus> status = _unitOfWork.WfCommenRepo.GetAllRequestStatus();
            List<EmployeeRequestHistoryDto> actionsList;
            if (requestSearchModel.IsFinal == "true")
            {
                actionsList = result.Select(p => new EmployeeRequestHistoryDto
                {
                    EmployeeCode = p.EmployeeId,
                    RequestDate = p.RequestDate,
                    DepartmentApproval = p.FinalApproval,
                    DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ?
                                             status.Where(s => s.RequestStatusId == p.FinalApproval).Select(s => s.RequestStatusName).FirstOrDefault() : status.Where(s => s.RequestStatusId == p.FinalApproval).Select(s => s.RequestStatusNameEn).FirstOrDefault(),
                      }).ToList();
            }
            else {
                actionsList = result.Select(p => new EmployeeRequestHistoryDto
                {
                    EmployeeCode = p.EmployeeId,
                    RequestDate = p.RequestDate,
                    DepartmentApproval = p.DepartmentApproval,
                    DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WfRequestStatus.RequestStatusName : p.WfRequestStatus.RequestStatusNameEn
                }).ToList();
            }
            return actionsList;
        }

        /// <summary>
        /// 1-get track info
        /// 2-Get first user type only
        /// 3-Get users to save   FinalApprovalTrackCode
        /// </summary>
        public List<EmployeeDto> SaveOverTimeRequestFinalSignatures(OverTimeRequest entity, out List<EmployeeDto> lstMailAddresses, out List<int> userIdzFinal)
        {
            // Builds the final-approval chain from the request's FinalApprovalTrackCode. The first
            // non-Employee step is mandatory; later steps may be dropped when marked Skippable.
            // Later rows have their step numbers shifted down by the count of dropped steps. Rows
            // go to the repository, and the caller commits them.
            lstMailAddresses = new List<EmployeeDto>();
            // The request's EmployeeId is what is passed as the delegator argument to the
            // delegation lookup.
            int? delegatorUserId = entity.EmployeeId;
            userIdzFinal = new List<int>();
            var track = _unitOfWork.TrackRepo.GetById(entity.FinalApprovalTrackCode.GetValueOrDefault());
            var finalSignatures = new List<OverTimeRequestFinalSignature>();
            int skipped = 0;

            // First() throws InvalidOperationException when the track has only Employee-type
            // steps.
            var trackDetail = track.WfTrackDetails.Where(p =>
                    p.UserTypeId != (int)UserType.Employee
                )
                .OrderBy(p => p.StepNumber).First();
            // Resolves the step's user type relative to the request's employee, passing the step's
            // UserId.
            int? empForCheck = _unitOfWork.EmployeeRepo.GetEmployeeType(entity.EmployeeId, trackDetail.UserTypeId, trackDetail.UserId);
            var empFirstUserType = GetEmployeeByUserType(empForCheck, trackDetail.UserTypeId, trackDetail.UserId);
            if (empFirstUserType == null || empFirstUserType.UserId == 0)
            {
                throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackDetail.UserTypeId)));
            }

            // Looks up a delegation for the first signer's employee code at the request's creation
            // date and for this request type. When one is found, the delegate signs in that
            // signer's place.
            var userDelegation = MapFromEmpDelegation(_unitOfWork.EmployeeDelegationRepo.GetDelegatorUserId(entity.RecordAddDate, empFirstUserType.EmployeeCode, RequestType.OverTimeRequest, delegatorUserId));
            if (userDelegation != null && userDelegation.UserId == 0)
            {
                throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackDetail.UserTypeId)));
            }

            // An inactive delegate blocks the build. The first signer's own Active flag is still
            // checked next, even when a delegate takes the step.
            if (userDelegation != null && userDelegation.Active == (int)YesNo.No)
            {
                throw new CustomException(string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(userDelegation.UserId), GetUserTypeName(trackDetail.UserTypeId)));
            }

            if (empFirstUserType.Active == (int)YesNo.No)
            {
                throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(empFirstUserType.UserId), GetUserTypeName(trackDetail.UserTypeId)));
            }
            // The only entry ever added to the mail list, so the caller always receives exactly
            // one address.
            lstMailAddresses.Add(userDelegation ?? empFirstUserType);
            int userIdToSaveSingFinal = userDelegation?.UserId ?? empFirstUserType.UserId;

            // The first row keeps the track's own step number and opens with Turn OpenOrDefault;
            // later rows start as UpComing.
            finalSignatures.Add(new OverTimeRequestFinalSignature
            {
                UserId = userIdToSaveSingFinal,
                StepNumber = trackDetail.StepNumber,
                Turn = (int)SignatureTurn.OpenOrDefault,
                Approved = (byte)AdministrativeRequestSignatureType.Pending,
                OverTimeRequestId = entity.OverTimeRequestId,
                UserTypeCode = trackDetail.UserTypeId

            });
            // Remaining non-Employee steps after the first one, in step order.
            foreach (var trackDetailOther in track.WfTrackDetails
                .Where(p => p.StepNumber > trackDetail.StepNumber && p.UserTypeId != (int)UserType.Employee)
            .OrderBy(x => x.StepNumber).ToList())
            {
                int? empForCheckOthers = _unitOfWork.EmployeeRepo.GetEmployeeType(entity.EmployeeId, trackDetailOther.UserTypeId, trackDetailOther.UserId);

                var otherUser = GetEmployeeByUserType(empForCheckOthers, trackDetailOther.UserTypeId, trackDetailOther.UserId);
                // A missing user on a non-skippable step aborts the whole build. On a skippable
                // step it falls through to the skip counter.
                if (otherUser == null || otherUser.UserId == 0) // not found
                {
                    if (!trackDetailOther.Skippable)
                    {
                        throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackDetailOther.UserTypeId)));
                    }
                }
                // On a skippable step, an inactive user is handled like a missing one.
                if (otherUser != null && otherUser.Active == (int)YesNo.No) // inactive
                {
                    if (!trackDetailOther.Skippable)
                    {
                        throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(otherUser.UserId), GetUserTypeName(trackDetailOther.UserTypeId)));
                    }
                    else // skippable, continue searching
                    {
                        otherUser = null;
                    }
                }
                if (otherUser != null)
                {
                    // With IgnoreDuplicateUser set, a user already in the chain is not added again
                    // and that step counts as skipped.
                    if (!track.IgnoreDuplicateUser || !finalSignatures.Any(x => x.UserId == otherUser.UserId))
                    {
                        // Subtracting skipped closes the gaps. Example: for steps 1, 2, 3, 4 where
                        // step 3 is skipped, the rows get 1, 2, 3, and the old step 4 becomes 3.
                        finalSignatures.Add(new OverTimeRequestFinalSignature
                        {
                            UserId = otherUser.UserId,
                            StepNumber = trackDetailOther.StepNumber - skipped,
                            Approved = (byte)AdministrativeRequestSignatureType.Pending,
                            Turn = (int)SignatureTurn.UpComing,
                            OverTimeRequestId = entity.OverTimeRequestId,
                            UserTypeCode = trackDetailOther.UserTypeId

                        });
                        continue;
                    }
                }
                // Reached for missing users, inactive users on skippable steps, and ignored
                // duplicates.
                skipped++;
            }
            // This holds every time, because the first row is always added above.
            if (finalSignatures.Any())
            {
                _unitOfWork.OverTimeRequestRepo.SaveRequestFinalSignatures(finalSignatures);
                // For ordered tracks, only users at step 1 are returned for notification. For
                // unordered tracks, every distinct user in the chain is returned.
                userIdzFinal = finalSignatures.WhereIf(track.IsOrdered, (p => p.StepNumber == 1)).Select(x => x.UserId).Distinct().ToList();
            }
            return lstMailAddresses;
        }
        /// <summary>
        /// Builds the push template from the action's template code. When the department status is
        /// decided, the code is switched to the after-track approved or refused code and a second
        /// template is built. The first template must be built before the code is overwritten.
        /// </summary>
        private void SendFirebaseNotification(OverTimeRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            firebaseNotification.MobileNotificationTemplate = GetNotificationTemplateForRequest(requestDto, firebaseNotification);
            if (requestDto.DepartmentApproval != (byte)AdministrativeRequestSignatureType.Pending)
            {
                firebaseNotification.NotificationTemplateCode = requestDto.DepartmentApproval == (byte)AdministrativeRequestSignatureType.Approve ? NotificationTemplatesCodes.OverTimeAfterTrackApproved : NotificationTemplatesCodes.OverTimeAfterTrackRefused;
                firebaseNotification.MobileNotificationTemplateAfterTrack = GetNotificationTemplateForRequest(requestDto, firebaseNotification);
            }
            SendFirebaseNotificationSig(firebaseNotification);
        }
        private void SendFirebaseNotificationForFinalSig(OverTimeRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            // Final-flow recipients are exactly the users returned by the final-chain builder.
            firebaseNotification.UserIdz = firebaseNotification.userIdFinal;
            firebaseNotification.MobileNotificationTemplate = GetNotificationTemplateForRequest(requestDto, firebaseNotification);
            // Sent through the one-argument SendFirebaseNotification overload.
            SendFirebaseNotification(firebaseNotification);
        }
        /// <summary>
        /// Fills a mobile template: the signer (CurrentUserCode) becomes the signatory, and the
        /// request's employee supplies the name fields. Both Body and Arabic_Body are rendered with
        /// Razor. The template is chosen by the payload's NotificationTemplateCode and RequestType,
        /// so the caller must set those first.
        /// </summary>
        private MobileNotificationTemplateDto GetNotificationTemplateForRequest(OverTimeRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            var empType = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)EmployeeType.User, firebaseNotification.CurrentUserCode);
            var employee = GetEmployeeByUserType(empType, (byte)EmployeeType.User, firebaseNotification.CurrentUserCode);

            var empInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(requestDto.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage);
            var template = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            var templates = _mapper.Map<MobileNotificationTemplateDto>(template);
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestType.OverTimeRequest);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);
            // The link uses the OverTimeRequest type even for final-flow notifications.
            string signatureLink = GetSignatureLink(requestTypeDto, requestDto.OverTimeRequestId.GetValueOrDefault());
            var templateFields = GetTemplateFields(signatureLink, requestDto, employee, null, empInfo);
            templates.Body = templates.Body.RazorParse(templateFields);
            templates.Arabic_Body = templates.Arabic_Body.RazorParse(templateFields);
            return templates;
        }

        /// <summary>
        /// Static mapping used by both the mail and the notification templates. RequestDate is
        /// given as year-month-day and as day-month-year text. A null signatory or receiver becomes
        /// an empty name instead of throwing.
        /// </summary>
        private static OverTimeRequestFields GetTemplateFields(string signatureLink, OverTimeRequestDto overTimeRequest, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, EmployeeInfo employee)
        {
            return new OverTimeRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                RequestDate = overTimeRequest.RequestDate.ToString("yyyy-MM-dd"),
                RequestDateEn = overTimeRequest.RequestDate.ToString("dd-MM-yyyy"),
                TotalMinutes = overTimeRequest.MinutesCount.ToString(),
                TotalHours = overTimeRequest.HoursCount.ToString(),
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                SignatureLink = signatureLink

            };
        }

        /// <summary>
        /// Auto-approves each listed signature by replaying it through SaveSignature with values
        /// copied from the given signature, so the same validation, final-chain, mail and
        /// notification steps run. dto.UserId is the stored signature's own user, so the owner
        /// check passes. A failure for one id is caught and ignored, and the remaining ids still
        /// run.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            foreach (var signatureId in signatureIdz)
            {
                try
                {
                    var signatureEntity = _unitOfWork.OverTimeRequestSignatureRepo.GetSignatureById(signatureId);
                    // Set before SaveSignature, which copies LogData onto the unit of work, so
                    // each save is logged as an automatic action for that signature's user.
                    LogData = HeaderData.CreateAutoApproveRequestLogData(signatureEntity.UserId, (int)AppActions.AutoApproveSignature);
                    signatureEntity.SignatureDate = signature.SignatureDate;
                    signatureEntity.SignatureTime = signature.SignatureTime;
                    signatureEntity.SignatureDateHijri = signature.SignatureDateHijri;
                    signatureEntity.Turn = signature.Turn;
                    signatureEntity.Approved = signature.Approved;
                    signatureEntity.SignatureComment = signature.SignatureComment;
                    // The entity is mapped back to a DTO because SaveSignature takes the DTO and
                    // performs its own entity mapping.
                    var dto = _mapper.Map<OverTimeRequestSignatureDto>(signatureEntity);

                    SaveSignature(dto);
                }
                catch (Exception)
                {
                }
            }
        }

    }
}
