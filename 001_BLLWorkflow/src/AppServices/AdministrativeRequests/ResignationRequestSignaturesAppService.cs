/*
 * Records one signatory's decision on a resignation request and carries out everything that
 * follows from it. SaveSignature runs ValidateSaveSignature, stamps the signature time and Hijri
 * date, marks the signature taken and lets the repository save it; the repository returns the next
 * signer's user code and the next signature id. Then, depending on configuration parameters and
 * the request's DepartmentApproval and MainType, it may create a disclaimer request and notify its
 * signers, update follow-up flags and add a follow request, save attached files and sync with
 * payroll. Mail and Firebase notifications run last, inside a try block, using templates filled by
 * Razor from the field objects built by GetTemplateFields and GetTemplateFieldsDis. All steps
 * share one unit of work that is committed several times along the way, and AutoApprovedSignature
 * replays SaveSignature for a batch of stored signatures.
 */
using AutoMapper;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.General;
using Models.Workflow.Resource;
using SharedKernel.Global.Entities;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    /// <summary>
    /// Members used here but not declared here, such as _razorTemplateEngine, LogData,
    /// SendMailData, ValidateClosingRequest, GetEmployeeByUserType, GetSignatureLink,
    /// SendSignaturedMail and SyncWithPayRollRepo, come from the base class
    /// WFCommonRequestFunctions.
    /// </summary>
    public class ResignationRequestSignaturesAppService : WFCommonRequestFunctions, IResignationRequestSignaturesAppService
    {
        #region Properties (Fields)
        private readonly IMapper _mapper;
        /// <summary>
        /// The same unit of work the base class receives; every repository call and every Commit in
        /// this class goes through it.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Used only in SaveSignature, to create the disclaimer request that follows an approved
        /// resignation.
        /// </summary>
        IDisclaimerRequestAppService _disclaimerRequestAppService;
        #endregion

        #region Constractor
        /// <summary>
        /// The unit of work, mapper and Razor engine go to the base class; the Razor engine is
        /// reached afterwards through the base field _razorTemplateEngine, while the unit of work
        /// and mapper are also kept in fields here.
        /// </summary>
        public ResignationRequestSignaturesAppService(IUnitOfWork unitOfWork, IMapper mapper, IDisclaimerRequestAppService disclaimerRequestAppService, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _disclaimerRequestAppService = disclaimerRequestAppService;

        }
        #endregion

        #region Methods

        #region Private
        /// <summary>
        /// Fills the template through the Razor engine handed to the base class.
        /// </summary>
        string RazorParse(string body, object model)
        {
            return _razorTemplateEngine.RazorParse(body, model);
        }

        /// <summary>
        /// Called on MessageTemplate right after RazorParse, so the plain-text message carries no
        /// HTML markup.
        /// </summary>
        string HTMLStripper(string body)
        {
            return _razorTemplateEngine.HTMLStripper(body);
        }

        /// <summary>
        /// Validate Save Signature
        /// </summary>
        /// <param name="dto"></param>
        void ValidateSaveSignature(ResignationRequestSignatureDto dto)
        {
            // The loaded request supplies the resignation date, its signatures and
            // TrackCodeNavigation for all checks below.
            ResignationRequest resignationRequest = _unitOfWork.ResignationRequestRepo.GetById(dto.ResignationRequestCode);
            WfRequestType wfRequestType = _unitOfWork.WfCommenRepo.GetRequestType((int)DAL.Workflow.RequestType.Resignation);
            // Runs the base class's closing check for the resignation request type with the
            // resignation date and the signing user, before any other rule is tested.
            ValidateClosingRequest((int)DAL.Workflow.RequestType.Resignation, resignationRequest.ResignationDate, dto.UserCode);

            // The after-track recipient check applies only when the resignation request type is
            // set to send email notifications.
            if (wfRequestType.SendEmailNotification)
            {
                // Only the signature holding the highest StepNumber closes the track, so only that
                // one is checked; with steps 1, 2 and 3, signing step 3 triggers the check and
                // signing step 2 does not.
                int maxStepNumber = resignationRequest.ResignationRequestSignatures.Max(x => x.StepNumber);
                int stepNumber = resignationRequest.ResignationRequestSignatures.FirstOrDefault(x => x.ResignationRequestSignatureCode == dto.ResignationRequestSignatureCode).StepNumber;
                if (maxStepNumber == stepNumber && !string.IsNullOrEmpty(resignationRequest.TrackCodeNavigation.SendEmailAfterTrackToUserTypes))
                {
                    // SendEmailAfterTrackToUserTypes holds comma-separated user type codes, for
                    // example "2,5" gives 2 and then 5; int.Parse throws on any entry that is not
                    // a whole number.
                    foreach (int UserTypeCode in resignationRequest.TrackCodeNavigation.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList())
                    {

                        int? EmployeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(resignationRequest.EmployeeCode, UserTypeCode, null);

                        // When no employee resolves for one of these user types and the track does
                        // not set SkippSendEmailAfterTrack, the save is blocked instead of
                        // finishing with a recipient missing.
                        if (GetEmployeeByUserType(EmployeeType, UserTypeCode) == null && !resignationRequest.TrackCodeNavigation.SkippSendEmailAfterTrack)
                        {
                            throw new CustomException(WorkflowCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist);
                        }
                    }
                }

            }
            // Comment rules: a refusal without a comment fails only when the request type makes
            // refusal comments mandatory; a conditional approval without a comment always fails;
            // Pending is never accepted as an action. A refusal that has a comment skips these
            // checks.
            if (dto.Approved == (int)Enums.Approvestatus.Refused && string.IsNullOrEmpty(dto.SignatureComment))//Refused
            {
                if (_unitOfWork.WfCommenRepo.CheckSignatureRefusedComentMandatory((int)DAL.Workflow.RequestType.Resignation))
                {
                    throw new CustomException(WorkflowCommonRes.MsgSignatureRefusedComentMandatory);
                }
            }
            else
            {
                if (dto.Approved == (int)Enums.Approvestatus.ConditionalApproval && string.IsNullOrEmpty(dto.SignatureComment))//ConditionalApproval
                {
                    throw new CustomException(WorkflowCommonRes.SignatureCommentInverseRequired);
                }
                else
                {
                    if (dto.Approved == (int)Enums.Approvestatus.Pending)//Pending
                    {
                        throw new CustomException(WorkflowCommonRes.ApprovedActionCantBePending);
                    }

                }

            }

            // Reads the stored signature again to check its turn and owner; a null signature code
            // becomes 0 through GetValueOrDefault.
            ResignationRequestSignatureDto signatureDto = GetSignatureById(dto.ResignationRequestSignatureCode.GetValueOrDefault());
            // Taken means the signature was already signed; NotPendingYourTurn means it is not yet
            // this signature's turn in the track.
            if (signatureDto.Turn == (int)Approve.Taken)
            {
                throw new CustomException(WorkflowCommonRes.SignatureActionTaken);
            }

            else if (signatureDto.Turn == (int)Approve.NotPendingYourTurn)
            {
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingYourTurn);
            }

            // Only the user the stored signature is assigned to may sign it, even when the turn is
            // open.
            if (signatureDto.UserCode != dto.UserCode)
            {
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingInThisUser);
            }
        }

        /// <summary>
        /// SendFirebase Notification
        /// </summary>
        /// <param name="requestDto"></param>
        /// <param name="firebaseNotification"></param>
        void SendFirebaseNotification(ResignationRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {

            // The first template uses whatever NotificationTemplateCode the caller set, which is
            // the code for the signer's own action.
            firebaseNotification.MobileNotificationTemplate = GetNotificationTemplateForRequest(requestDto, firebaseNotification);

            // When department approval is required, the code on the shared dto is overwritten with
            // the after-approved or after-refused template and a second, after-track template is
            // built; SendFirebaseNotificationSig then receives the dto with this changed code.
            if (requestDto.DepartmentApproval != (int)Enums.Approvestatus.NotNeeded)
            {
                firebaseNotification.NotificationTemplateCode = requestDto.DepartmentApproval == (int)Enums.Approvestatus.Approved ? (int)NotificationTemplate.AfterApprovedByDepartmentManager : (int)NotificationTemplate.AfterRefuseByDepartmentManager;

                firebaseNotification.MobileNotificationTemplateAfterTrack = GetNotificationTemplateForRequest(requestDto, firebaseNotification);
            }

            SendFirebaseNotificationSig(firebaseNotification);
        }

        /// <summary>
        /// SendFirebase Notification
        /// </summary>
        /// <param name="requestDto"></param>
        /// <param name="firebaseNotification"></param>
        void SendFirebaseNotificationForDisclaimerSig(DisclaimerRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            // The disclaimer mailing list's user ids, prepared by the caller in userIdFinal,
            // become the recipients.
            firebaseNotification.UserIdz = firebaseNotification.userIdFinal;
            firebaseNotification.MobileNotificationTemplate = GetNotificationTemplateForRequestDis(requestDto, firebaseNotification);

            // Calls the base class's single-argument overload, not the private two-argument method
            // of the same name in this class.
            SendFirebaseNotification(firebaseNotification);
        }

        /// <summary>
        /// Get Notification Template For Request
        /// </summary>
        /// <param name="requestDto"></param>
        /// <param name="firebaseNotification"></param>
        /// <returns></returns>
        MobileNotificationTemplateDto GetNotificationTemplateForRequest(ResignationRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            // Employee code 0 together with the CurrentUser type makes the lookup key on the
            // signer's user code, so signatoryEmployee is the person who just signed.
            int? employeeTypeCode = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)DAL.Workflow.General.UserType.CurrentUser, firebaseNotification.CurrentUserCode);
            EmployeeDto signatoryEmployee = GetEmployeeByUserType(employeeTypeCode, (int)DAL.Workflow.General.UserType.CurrentUser, firebaseNotification.CurrentUserCode);
            EmployeeInfo employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(requestDto.EmployeeCode, AppConfiguration.CurrentLanguage);

            // The template is chosen by the template code and request type already set on the
            // notification dto.
            var notificationTemplate = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            var notificationData = _mapper.Map<MobileNotificationTemplateDto>(notificationTemplate);

            WfRequestType requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)DAL.Workflow.RequestType.Resignation);
            WfRequestTypeDto requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);

            // The signature link is built with signature id 0, so it points at the request and not
            // at one particular signature.
            ResignationRequestFields fields = GetTemplateFields(GetSignatureLink(requestTypeDto, requestDto.ResignationRequestCode.GetValueOrDefault(), 0), requestDto, signatoryEmployee, null, employee);

            // The English and Arabic bodies are rendered from the same field object, so both carry
            // the same values.
            notificationData.Body = RazorParse(notificationData.Body, fields);
            notificationData.Arabic_Body = RazorParse(notificationData.Arabic_Body, fields);

            return notificationData;

        }

        /// <summary>
        /// Get Notification Template For Request
        /// </summary>
        /// <param name="requestDto"></param>
        /// <param name="firebaseNotification"></param>
        /// <returns></returns>
        MobileNotificationTemplateDto GetNotificationTemplateForRequestDis(DisclaimerRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {

            int? employeeTypeCode = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)DAL.Workflow.General.UserType.CurrentUser, firebaseNotification.CurrentUserCode);
            EmployeeDto signatoryEmployee = GetEmployeeByUserType(employeeTypeCode, (int)DAL.Workflow.General.UserType.CurrentUser, firebaseNotification.CurrentUserCode);
            // The disclaimer date in notifications comes from the disclaimer's CreationDate in
            // yyyy-MM-dd form.
            string disclaimerDate = requestDto.CreationDate.ToString("yyyy-MM-dd");
            EmployeeInfo employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(requestDto.EmployeeCode, AppConfiguration.CurrentLanguage);

            var notificationTemplate = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            var notificationData = _mapper.Map<MobileNotificationTemplateDto>(notificationTemplate);

            // The mailing list decides the receiver names placed in the template, following the
            // rules in GetReceiverUser.
            DisclaimerRequestFields fields = GetTemplateFieldsDis(signatoryEmployee, disclaimerDate, firebaseNotification.MailingList, employee);

            notificationData.Body = RazorParse(notificationData.Body, fields);
            notificationData.Arabic_Body = RazorParse(notificationData.Arabic_Body, fields);

            return notificationData;

        }
        /// <summary>
        /// Sync ResignationRequest With PayRoll
        /// </summary>
        /// <param name="resignationRequest"></param>
        void SyncResignationRequestWithPayRoll(ResignationRequestDto resignationRequestDto)
        {
            // Only an approved department decision is pushed to payroll; any other state returns
            // without doing anything.
            if (resignationRequestDto.DepartmentApproval != (int)Enums.Approvestatus.Approved)
                return;

            var SyncModel = new RequestsSignatureModel
            {
                MainType = (int)resignationRequestDto.MainType,
                RequestCode = resignationRequestDto.ResignationRequestCode,
                RequestTypeCode = (int)DAL.Workflow.RequestType.Resignation
            };
            SyncWithPayRollRepo(SyncModel);
        }
        #endregion

        #region Public

        /// <summary>
        /// Notification Template For Approve And Reject
        /// </summary>
        /// <param name="Approved"></param>
        /// <returns></returns>
        int GetNotificationTemplateForRequest(byte Approved)
        {
            if (Approved == (int)Enums.Approvestatus.Approved)
                return (int)NotificationTemplate.AfterApprovedByYou;
            if (Approved == (int)Enums.Approvestatus.Refused)
                return (int)NotificationTemplate.AfterRejectedByYou;

            return (int)NotificationTemplate.ApprovalAction;
        }

        /// <summary>
        /// Save Signature
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<int> SaveSignature(ResignationRequestSignatureDto dto)

        {
            // Hands the current LogData to the unit of work before any write, so the writes below
            // are logged with it.
            _unitOfWork.LogData = LogData;

            // Validation throws CustomException before anything is written, so a rejected
            // signature leaves no partial changes behind.
            ValidateSaveSignature(dto);

            // The time is the HH:mm:ss part of SignatureDate; a null date becomes the default
            // DateTime and yields 00:00:00.
            dto.SignatureTime = dto.SignatureDate.GetValueOrDefault().ToString("HH:mm:ss");
            // The Hijri date is computed from the same date, using the default SystemCalendars
            // value.
            dto.SignatureDateHijri = DateUtilities.ConvertDateToHijri(dto.SignatureDate.GetValueOrDefault(), default(SystemCalendars));

            //Call signature step
            dto.Turn = (int)Approve.Taken;
            // Turn is set to Taken before mapping, so the stored entity is saved as already
            // signed.
            var signature = _mapper.Map<ResignationRequestSignature>(dto);

            long nextSignId;
            // Returns the next signer's user code and puts the next signature's id in nextSignId;
            // below, a positive user code is treated as a signer still pending.
            int userCode = _unitOfWork.ResignationRequestSignatureRepo.SaveSignature(signature, DAL.Workflow.RequestType.Resignation, out nextSignId);

            // Read after the signature save; its DepartmentApproval and MainType drive the
            // disclaimer, follow-up and payroll steps below.
            var resignationRequest = _unitOfWork.ResignationRequestRepo.GetByIdAsQueryable(dto.ResignationRequestCode).FirstOrDefault();

            //  ---------------------------------------add disclaimer resignation
            bool disclaimerCanAdd = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFResignationAddDisclaimerRequest")) == (int)DisclaimerYesOrNo.Yes || resignationRequest.SalaryAdvanceRequired;
            // Starts empty, so the later Any() check sends no disclaimer mail unless a disclaimer
            // was actually created.
            List<EmployeeDto> disclaimerMailingList = new List<EmployeeDto>();
            if (disclaimerCanAdd)
            {
                // The disclaimer is made only when the request has a disclaimer track, the
                // department has approved and MainType is After.
                if (resignationRequest.DisclaimerTrackCode > 0 && resignationRequest.DepartmentApproval == (int)Enums.Approvestatus.Approved && resignationRequest.MainType == (int)Enums.MainType.After)
                {

                    DisclaimerRequestDto disclaimerDto = new DisclaimerRequestDto
                    {
                        RequestCode = resignationRequest.ResignationRequestCode,
                        CreationDate = resignationRequest.CreationDate,
                        DisclaimerTrackCode = (int)resignationRequest.DisclaimerTrackCode,
                        EmployeeCode = resignationRequest.EmployeeCode
                    };
                    // SaveDisclaimerRequest returns the employees to notify; the commit right
                    // after it ensures the disclaimer's signatures are stored before the first
                    // signature's id is read.
                    disclaimerMailingList = _disclaimerRequestAppService.SaveDisclaimerRequest(disclaimerDto, RequestType.Resignation);
                    _unitOfWork.Commit();

                    // This first-signature id becomes the SignatureId in the disclaimer
                    // notification payload.
                    long SignatureIdForNotificationFirstSign = _unitOfWork.DisclaimerRequestSignatureRepo.GetSignatureIdForNotificationFirstSign(disclaimerDto.RequestCode);

                    // NextUserId carries the resignation's next user code, but the recipients
                    // actually used come from userIdFinal, which
                    // SendFirebaseNotificationForDisclaimerSig copies into UserIdz.
                    FirebaseNotificationCommenDto firebaseNotification = new FirebaseNotificationCommenDto
                    {
                        RequestType = (int)Enums.RequestType.Disclaimer,
                        NextUserId = userCode,
                        AddBy = resignationRequest.CreatedBy,
                        EmployeeCode = resignationRequest.EmployeeCode,
                        RequestDate = resignationRequest.CreationDate,
                        CurrentUserCode = dto.UserCode,
                        MailingList = disclaimerMailingList,
                        userIdFinal = disclaimerMailingList.Select(p => p.UserId).ToList(),
                        NotificationTemplateCode = (int)NotificationTemplate.DisReqSign,
                        FirebaseRequestDataDto = new FirebaseRequestDataDto
                        {
                            RequestId = disclaimerDto.RequestCode,
                            SignatureId = SignatureIdForNotificationFirstSign,
                            StepNumber = (int)Enums.StepNumber.Step1,
                            RequestStatus = (int)Enums.RequestStatus.Pending,
                            RequestType = (int)Enums.RequestType.Disclaimer
                        }
                    };
                    
                    SendFirebaseNotificationForDisclaimerSig(disclaimerDto, firebaseNotification);
                }
            }

            //--------------------------------------Follow resignation request
            bool followUpRequests = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WF_FollowUpRequests"));
         
            
            if (followUpRequests)
            {
                // Copies the signer's salary advance, air ticket and visa flags from the dto onto
                // the stored request.
                _unitOfWork.ResignationRequestRepo.UpdateFollowRequestColoum(resignationRequest.ResignationRequestCode, dto.SalaryAdvanceRequired, dto.AirTicketRequired, dto.VisaRequired);

            }

            // Attachment files are saved before this commit, which follows the signature save and
            // the follow-up update.
            await SaveSignatureFiles(dto);
            _unitOfWork.Commit();


            // A follow request row is added only when follow-up is on, the department has approved
            // and MainType is After, and it is committed on its own.
            if (followUpRequests && (resignationRequest.DepartmentApproval == (int)Enums.Approvestatus.Approved && resignationRequest.MainType == (int)Enums.MainType.After))
            {
                FollowRequest followRequest = new FollowRequest();

                followRequest.SalaryAdvanceRequired = resignationRequest.SalaryAdvanceRequired;
                followRequest.AirTicketRequired = resignationRequest.AirTicketRequired;
                followRequest.VisaRequired = resignationRequest.VisaRequired;
                followRequest.EmployeeCode = resignationRequest.EmployeeCode;
                followRequest.RequestCode = resignationRequest.ResignationRequestCode;
                followRequest.RequestTypeCode = (int)DAL.Workflow.RequestType.Resignation;
                followRequest.FollowResignationRequests = new FollowResignationRequest();
                followRequest.FollowResignationRequests.ResignationDate = resignationRequest.ResignationDate;

                // The audit records the signer and the signature date, not the time of the server
                // call.
                followRequest.Audit = new CreateModify { CreatedBy = dto.UserCode, CreationDate = dto.SignatureDate.GetValueOrDefault() };
                _unitOfWork.FollowRequestRepo.Add(followRequest);
                _unitOfWork.Commit();
            }


            // Mapped after all commits; the same dto feeds the payroll sync, the mail and the
            // notification.
            var resignationRequestDto = _mapper.Map<ResignationRequestDto>(resignationRequest);

            SyncResignationRequestWithPayRoll(resignationRequestDto);

            // Mail and notifications run last inside this try; an exception here is caught, so the
            // signature stays saved and userCode is still returned.
            try
            {
                // Returns the users mailed after the track ends; they are passed on to the
                // notification as UsersNotifAfterTrack.
                var userCodes = SendMail(dto, userCode, resignationRequestDto);

                // Step number of the next signature, not the one just signed.
                int stepNumber = _unitOfWork.ResignationRequestSignatureRepo.GetSignatureStepNumber(nextSignId);
                FirebaseNotificationCommenDto firebaseNotification = new FirebaseNotificationCommenDto
                {
                    RequestType = (int)Enums.RequestType.Resignation,
                    NextUserId = userCode,
                    AddBy = resignationRequest.CreatedBy,
                    EmployeeCode = resignationRequest.EmployeeCode,
                    RequestDate = resignationRequest.CreationDate,
                    CurrentUserCode = dto.UserCode,
                    NotificationTemplateCode = GetNotificationTemplateForRequest(dto.Approved),
                    UsersNotifAfterTrack = userCodes,
                    FirebaseRequestDataDto = new FirebaseRequestDataDto
                    {
                        RequestId = (long)dto.ResignationRequestCode,
                        SignatureId = nextSignId,
                        StepNumber = stepNumber,
                        RequestStatus = (userCode > 0) ? (byte)Enums.RequestStatus.Pending : dto.Approved,
                        RequestType = 11
                    }
                };
                SendFirebaseNotification(resignationRequestDto, firebaseNotification);


                // Disclaimer mail goes out only when a disclaimer was created with recipients and
                // mail sending is switched on.
                if (disclaimerMailingList.Any() && SendMailData.IsSendMail)
                {
                    SendEMailForDisclaimer(dto, disclaimerMailingList);
                }

            }
            catch (Exception)
            { }

            // The caller receives the next signer's user code from the repository save.
            return userCode;
        }

        /// <summary>
        /// Save Signature Files
        /// </summary>
        /// <param name="resignationRequestSignatureDto"></param>
        /// <returns></returns>
        private async Task SaveSignatureFiles(ResignationRequestSignatureDto dto)
        {
            // A null or empty file list skips the whole block.
            if (dto.RequestSignaturesFiles != null && dto.RequestSignaturesFiles.Count > 0)
            {
                // Each file is tied to this signature, this request and the resignation type
                // before mapping, so the saved rows carry these keys.
                foreach (RequestSignaturesFileDto file in dto.RequestSignaturesFiles)
                {
                    file.SignatureId = dto.ResignationRequestSignatureCode;
                    file.RequestId = dto.ResignationRequestCode;
                    file.RequestTypeCode = (int)RequestType.Resignation;
                }
                var files = _mapper.Map<List<RequestSignaturesFile>>(dto.RequestSignaturesFiles);
                _unitOfWork.ResignationRequestRepo.SaveRequestSignaturFiles(files);

                // Step number of the signature being saved, used to file the attachments under the
                // right step.
                int stepNumber = _unitOfWork.ResignationRequestRepo.GetSignatureStepNumber(dto.ResignationRequestSignatureCode.GetValueOrDefault());

                await SaveAttachmentListSignatureFiles(dto.RequestSignaturesFiles, RequestType.Resignation, dto.ResignationRequestCode, stepNumber);

            }

        }

        /// <summary>
        /// Builds and sends the disclaimer mail after a disclaimer request was created, addressed
        /// to the disclaimer's mailing list.
        /// </summary>
        void SendEMailForDisclaimer(ResignationRequestSignatureDto dto, List<EmployeeDto> disclaimerMailingList)
        {
            int? employeeTypeCode = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)DAL.Workflow.General.UserType.CurrentUser, dto.UserCode);
            // Loaded without its signatures, since only request data is needed for the mail.
            ResignationRequest resignationRequest = _unitOfWork.ResignationRequestRepo.GetWithOutSigById(dto.ResignationRequestCode);
            EmployeeDto signatoryEmployee = GetEmployeeByUserType(employeeTypeCode, (int)DAL.Workflow.General.UserType.CurrentUser, dto.UserCode);

            ResignationRequestDto resignationRequestDto = _mapper.Map<ResignationRequestDto>(resignationRequest);

            // Here the disclaimer date comes from ResignationDate, while the disclaimer
            // notification uses the disclaimer's CreationDate.
            string disclaimerDate = resignationRequestDto.ResignationDate.ToString("yyyy-MM-dd");

            SendCommonMailDto sendMailDto = new SendCommonMailDto
            {
                EmailTemplateDto = GetEmailTemplateForDisclaimerRequest(resignationRequestDto.EmployeeCode, (int)DAL.Workflow.General.UserType.Employee, signatoryEmployee, disclaimerDate, disclaimerMailingList),
                ActionBy = dto.UserCode,
                lstMailAddresses = disclaimerMailingList,
                RequestId = (long)resignationRequestDto.ResignationRequestCode.GetValueOrDefault(),
                TrackCode = resignationRequestDto.DisclaimerTrackCode.GetValueOrDefault(),
                RequestTypeId = (int)Enums.RequestType.Disclaimer
            };

            SendRequestMail(sendMailDto);
        }

        /// <summary>
        /// Chooses a notification mail template by user type and the employee's level, then fills
        /// its body, message and subject for a disclaimer request.
        /// </summary>
        EmailTemplateDto GetEmailTemplateForDisclaimerRequest(int employeeCode, byte emptype, EmployeeDto signatoryEmployee, string disclaimerDate, List<EmployeeDto> lstMailAddresses)
        {
            EmployeeInfo employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(employeeCode, AppConfiguration.CurrentLanguage);

            EmailTemplateDto emailTemplateDto = new EmailTemplateDto();
            // Employee and AfterTakenAction share one template; a user type with no case keeps the
            // new, empty EmailTemplateDto.
            switch (emptype)
            {
                case (int)DAL.Workflow.General.UserType.Employee:
                case (int)DAL.Workflow.General.UserType.AfterTakenAction:
                    // The template depends on the employee's LevelCode as well; a missing level is
                    // passed as 0.
                    emailTemplateDto = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)DAL.Workflow.MailTemplate.BeforTrackForNotification, employee.LevelCode.GetValueOrDefault()));
                    break;
                case (int)DAL.Workflow.General.UserType.FirstSignatoryAuthority:
                    emailTemplateDto = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)DAL.Workflow.MailTemplate.BeforeAuthorityForNotification, employee.LevelCode.GetValueOrDefault()));
                    break;
                case (int)DAL.Workflow.General.UserType.SecondSignatoryAuthority:
                    emailTemplateDto = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)DAL.Workflow.MailTemplate.BeforeAgenticAuthorityForNotification, employee.LevelCode.GetValueOrDefault()));
                    break;
            }

            // The same field object fills the body and the message template, so both show the same
            // names and date.
            DisclaimerRequestFields disclaimerFields = GetTemplateFieldsDis(signatoryEmployee, disclaimerDate, lstMailAddresses, employee);

            emailTemplateDto.Body = RazorParse(emailTemplateDto.Body, disclaimerFields);

            // The message template is optional; when present it is rendered and then stripped to
            // plain text.
            if (!string.IsNullOrEmpty(emailTemplateDto.MessageTemplate))
            {
                emailTemplateDto.MessageTemplate = RazorParse(emailTemplateDto.MessageTemplate, disclaimerFields);
                emailTemplateDto.MessageTemplate = HTMLStripper(emailTemplateDto.MessageTemplate);
            }

            // The subject gains the employee's Arabic or English name; any other append code
            // leaves subjectAppend empty, so only a trailing space is added.
            if (emailTemplateDto.SubjectAppendCode.HasValue)
            {
                string subjectAppend = string.Empty;
                switch ((SubjectAppendItems)emailTemplateDto.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeNameAr:
                        subjectAppend = employee.Arabic_Name;
                        break;

                    case SubjectAppendItems.EmployeeNameEn:
                        subjectAppend = employee.English_Name;
                        break;
                }

                emailTemplateDto.Subject = emailTemplateDto.Subject + " " + subjectAppend;
            }
            return emailTemplateDto;
        }

        /// <summary>
        /// Get Template Fields
        /// </summary>
        /// <param name="employee"></param>
        /// 
        private static DisclaimerRequestFields GetTemplateFieldsDis(EmployeeDto signatoryEmployee, string disclaimerDate, List<EmployeeDto> lstMailAddresses, EmployeeInfo employee)
        {
            // Receiver names come from the mailing list size, as decided in GetReceiverUser.
            GetReceiverUser(lstMailAddresses, out string receiverUserNameAr, out string receiverUserNameEn);

            DisclaimerRequestFields fields = new DisclaimerRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                DisclaimerDate = disclaimerDate,
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,
                EmployeeCode = employee.EmployeeCode.ToString()
            };
            fields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            fields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;
            fields.ReceiverUserNameAr = receiverUserNameAr;
            fields.ReceiverUserNameEn = receiverUserNameEn;

            return fields;
        }

        /// <summary>
        /// Gives the receiver names shown in a disclaimer template: with two or more recipients a
        /// fixed Arabic word and "All", with exactly one that person's Arabic and English names,
        /// and with a null or empty list empty strings.
        /// </summary>
        private static void GetReceiverUser(List<EmployeeDto> lstMailAddresses, out string receiverUserNameAr, out string receiverUserNameEn)
        {
            if (lstMailAddresses != null && lstMailAddresses.Count > 1)
            {
                receiverUserNameAr = "جميعاً";
                receiverUserNameEn = "All";
            }
            else if (lstMailAddresses != null && lstMailAddresses.Count == 1)
            {
                receiverUserNameAr = lstMailAddresses[0].Arabic_Name;
                receiverUserNameEn = lstMailAddresses[0].English_Name;
            }
            else
            {
                receiverUserNameAr = string.Empty;
                receiverUserNameEn = string.Empty;
            }
        }

        /// <summary>
        /// Send EMail
        /// </summary>
        /// <param name="dto"></param>
        List<int> SendMail(ResignationRequestSignatureDto dto, int userCode, ResignationRequestDto requestDto)

        {
            List<int> userCodes = new List<int>();
            if (SendMailData.IsSendMail)
            {

                // Resolves the signer the same way as the notification path, from the signing
                // user's code.
                int? employeeTypeCode = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)DAL.Workflow.General.UserType.CurrentUser, dto.UserCode);
                EmployeeDto signatoryEmployee = GetEmployeeByUserType(employeeTypeCode, (int)DAL.Workflow.General.UserType.CurrentUser, dto.UserCode);

                EmailTemplateDto emailTemplateForRequest = new EmailTemplateDto();
                // The after-track template is built only when department approval is required; it
                // is the track's approved template or its refused template, depending on
                // DepartmentApproval.
                if (requestDto.DepartmentApproval != (int)Enums.Approvestatus.NotNeeded)
                {
                    int? templateAfterTrack = requestDto.DepartmentApproval == (int)Enums.Approvestatus.Approved ? requestDto.TrackCodeNavigation.EmailAfterTrackTemplateCode : requestDto.TrackCodeNavigation.EmailUserTypeRefusedAfterTrackTemplateCode;
                    emailTemplateForRequest = GetEmailTemplateForRequest(requestDto, dto.Approved, signatoryEmployee, null, templateAfterTrack);
                }

                var SignatureMailDto = new SignatureMailDto
                {
                    EmployeeId = requestDto.EmployeeCode,
                    RequestCreatedBy = requestDto.CreatedBy,
                    NextUserTrackCode = userCode,
                    UserId = dto.UserCode,
                    RequestId = (long)requestDto.ResignationRequestCode.GetValueOrDefault(),
                    RequestTypeId = (int)DAL.Workflow.RequestType.Resignation,
                    TrackCode = requestDto.TrackCode,
                    Approved = dto.Approved,
                    SignatureComment = dto.SignatureComment,
                    DepartmentApproval = requestDto.DepartmentApproval,
                    emailTemplate = GetEmailTemplateForRequest(requestDto, dto.Approved, signatoryEmployee, null),
                    sendingEmailTemplate = userCode > 0 ? GetEmailTemplateForRequest(requestDto, (int)DAL.Workflow.General.UserType.Employee, signatoryEmployee, null) : null,
                    emailTemplateAfterTrack = emailTemplateForRequest,
                };
                userCodes = SendSignaturedMail(SignatureMailDto);
            }

            return userCodes;
        }

        /// <summary>
        /// Get Email Template For Request
        /// </summary>
        /// <param name="resignationRequest"></param>
        /// <param name="emptype"></param>
        /// <returns></returns>
        EmailTemplateDto GetEmailTemplateForRequest(ResignationRequestDto resignationRequest, byte emptype, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, int? templateAfterTrack = null)
        {
            EmployeeInfo employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(resignationRequest.EmployeeCode, AppConfiguration.CurrentLanguage);

            EmailTemplateDto emailTemplateDto = new EmailTemplateDto();
            // Employee and AfterTakenAction share one template; a value with no case keeps the
            // new, empty EmailTemplateDto.
            switch (emptype)
            {
                case (int)DAL.Workflow.General.UserType.Employee:
                case (int)DAL.Workflow.General.UserType.AfterTakenAction:
                    emailTemplateDto = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)DAL.Workflow.MailTemplate.BeforTrackForYouAndNotification, employee.LevelCode.GetValueOrDefault()));
                    break;
                case (int)DAL.Workflow.General.UserType.FirstSignatoryAuthority:
                    emailTemplateDto = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)DAL.Workflow.MailTemplate.BeforeAuthorityForYouAndNotification, employee.LevelCode.GetValueOrDefault()));
                    break;
                case (int)DAL.Workflow.General.UserType.SecondSignatoryAuthority:
                    emailTemplateDto = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)DAL.Workflow.MailTemplate.BeforeAgenticAuthorityForYouAndNotification, employee.LevelCode.GetValueOrDefault()));
                    break;
            }

            // A given templateAfterTrack code replaces whatever the switch picked, so the
            // level-based choice is discarded in that case.
            if (templateAfterTrack != null)
            {
                emailTemplateDto = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplateByCode((int)templateAfterTrack));
            }

            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)DAL.Workflow.RequestType.Resignation);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);

            // The signature link uses signature id 0, so it points at the request and not at one
            // signature.
            ResignationRequestFields resignationFields = GetTemplateFields(GetSignatureLink(requestTypeDto, resignationRequest.ResignationRequestCode.GetValueOrDefault(), 0), resignationRequest, signatoryEmployee, receiverUser, employee);

            emailTemplateDto.Body = RazorParse(emailTemplateDto.Body, resignationFields);

            if (!string.IsNullOrEmpty(emailTemplateDto.MessageTemplate))
            {
                emailTemplateDto.MessageTemplate = RazorParse(emailTemplateDto.MessageTemplate, resignationFields);
                emailTemplateDto.MessageTemplate = HTMLStripper(emailTemplateDto.MessageTemplate);
            }

            // The subject gains the employee's Arabic or English name; any other append code adds
            // only a trailing space.
            if (emailTemplateDto.SubjectAppendCode.HasValue)
            {
                string subjectAppend = string.Empty;
                switch ((SubjectAppendItems)emailTemplateDto.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeNameAr:
                        subjectAppend = employee.Arabic_Name;
                        break;

                    case SubjectAppendItems.EmployeeNameEn:
                        subjectAppend = employee.English_Name;
                        break;
                }

                emailTemplateDto.Subject = emailTemplateDto.Subject + " " + subjectAppend;
            }
            return emailTemplateDto;
        }

        /// <summary>
        /// Get Template Fields
        /// </summary>
        /// <param name="resignationRequest"></param>
        /// <param name="employee"></param>
        /// 
        private static ResignationRequestFields GetTemplateFields(string signatureLink, ResignationRequestDto resignationRequest, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, EmployeeInfo employee)
        {
            ResignationRequestFields fields = new ResignationRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr
            };

            // The resignation date is offered in two layouts: yyyy-MM-dd for RequestDate and
            // dd-MM-yyyy for RequestDateEn.
            fields.RequestDate = resignationRequest.ResignationDate.ToString("yyyy-MM-dd");
            fields.RequestDateEn = resignationRequest.ResignationDate.ToString("dd-MM-yyyy");
            fields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            fields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;
            fields.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;
            fields.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;
            fields.SignatureLink = signatureLink;

            return fields;
        }

        /// <summary>
        /// Get Request SignaturesByUser
        /// </summary>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        public PagingResult<ResignationRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto searchDto)
        {
            var searchModel = _mapper.Map<RequestSearchModel>(searchDto);

            var requestSignaturesQueryable = _unitOfWork.ResignationRequestSignatureRepo.GetResignationRequestSignaturesByUser(searchModel).Select(p => new ResignationRequestSignatureGridDto
            {
                ResignationRequestCode = p.ResignationRequestCode,
                ResignationRequestSignatureCode = p.ResignationRequestSignatureCode,
                SignatureApprove = p.Approved,
                EmployeeCode = p.ResignationRequestNavigation.EmployeeCode,
                EmployeeName = AppConfiguration.CurrentLanguage == SystemLanguage.Arabic ? p.ResignationRequestNavigation.EmployeesCodeNavigation.ArabicName : p.ResignationRequestNavigation.EmployeesCodeNavigation.Name,
                ResignationDate = p.ResignationRequestNavigation.ResignationDate,
                CreationDate = p.ResignationRequestNavigation.CreationDate,
                PostingDate = p.ResignationRequestNavigation.PostingDate,
                ResignationName = AppConfiguration.CurrentLanguage == SystemLanguage.Arabic ? p.ResignationRequestNavigation.ResignationReasonCodeNavigation.Arabic_Name : p.ResignationRequestNavigation.ResignationReasonCodeNavigation.Name,
                DepartmentApprovalName = AppConfiguration.CurrentLanguage == SystemLanguage.Arabic ? p.ResignationRequestNavigation.DepartmentApprovalStatusNavigation.RequestStatusName : p.ResignationRequestNavigation.DepartmentApprovalStatusNavigation.RequestStatusNameEn,
                HRApprovalName = AppConfiguration.CurrentLanguage == SystemLanguage.Arabic ? p.ResignationRequestNavigation.HRApprovalStatusNavigation.RequestStatusName : p.ResignationRequestNavigation.HRApprovalStatusNavigation.RequestStatusNameEn,
                SignatureComment = p.SignatureComment,
                MainType = p.ResignationRequestNavigation.MainType,
                DepartmentApproval = p.ResignationRequestNavigation.DepartmentApproval,
                Comment = p.ResignationRequestNavigation.Comment,
                StepNumber = p.StepNumber,
                VisaRequired = p.ResignationRequestNavigation.VisaRequired,
                SalaryAdvanceRequired = p.ResignationRequestNavigation.SalaryAdvanceRequired,
                AirTicketRequired = p.ResignationRequestNavigation.AirTicketRequired
            });

            // Paging is applied to the query with the caller's PagingRequest.
            var pagingResult = requestSignaturesQueryable.ToPagingResult(searchDto.PagingRequest);

            // An empty page throws NotExistException instead of returning an empty result.
            if (pagingResult.Count <= 0)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);

            return pagingResult;
        }

        /// <summary>
        /// Get Resignation Request SignatureById
        /// </summary>
        /// <param name="resignationRequestSignatureId"></param>
        /// <returns></returns>
        public ResignationRequestSignatureDto GetSignatureById(int resignationRequestSignatureId)
        {
            var signature = _unitOfWork.ResignationRequestSignatureRepo.GetSignatureById(resignationRequestSignatureId);

            return _mapper.Map<ResignationRequestSignatureDto>(signature);
        }

        /// <summary>
        /// Get RequestHistory
        /// </summary>
        /// <param name="requestSearchDto"></param>
        /// <returns></returns>
        public List<ResignationRequestDto> GetRequestHistory(RequestSearchDto requestSearchDto)
        {
            var searchModel = _mapper.Map<RequestSearchModel>(requestSearchDto);

            var requestHistory = _unitOfWork.ResignationRequestSignatureRepo.GetRequestHistory(searchModel);

            return _mapper.Map<List<ResignationRequestDto>>(requestHistory);
        }
        #endregion

        #endregion

        /// <summary>
        /// Signs each listed signature automatically, copying the date, time, Hijri date, turn,
        /// approval and comment from the given signature and running the full SaveSignature for
        /// each one.
        /// </summary>
        public async Task AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            foreach (long signatureId in signatureIdz)
            {
                try
                {
                    // The long id is cast to int because the repository lookup takes an int.
                    ResignationRequestSignature requestSignature = _unitOfWork.ResignationRequestSignatureRepo.GetSignatureById((int)signatureId);


                    // LogData is set per signature under that signature's own user code;
                    // SaveSignature then passes it to the unit of work.
                    LogData = HeaderData.CreateAutoApproveRequestLogData(requestSignature.UserCode, (int)AppActions.AutoApproveSignature);
                    requestSignature.SignatureDate = signature.SignatureDate;
                    requestSignature.SignatureTime = signature.SignatureTime;
                    requestSignature.SignatureDateHijri = signature.SignatureDateHijri;
                    // The copied Turn is replaced by Taken inside SaveSignature, while validation
                    // still checks the turn stored in the database.
                    requestSignature.Turn = signature.Turn;
                    requestSignature.Approved = signature.Approved;
                    requestSignature.SignatureComment = signature.SignatureComment;


                    // The mapped dto keeps the stored UserCode, so the owner check in
                    // ValidateSaveSignature compares the signature with itself.
                    ResignationRequestSignatureDto dto = _mapper.Map<ResignationRequestSignature, ResignationRequestSignatureDto>(requestSignature);
                    // Each signature is saved in turn; an exception for one id is caught, so the
                    // remaining ids are still processed.
                    await SaveSignature(dto);
                }
                catch (Exception)
                { }

            }
        }
    }



}
