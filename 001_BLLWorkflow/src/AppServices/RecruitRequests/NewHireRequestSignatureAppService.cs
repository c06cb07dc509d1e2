/*
 * Records one signer's decision on a new-hire request, then syncs the request with payroll and
 * sends notification mail. SaveSignature runs ValidateSaveSignature, stamps the time and Hijri
 * date, maps the DTO to an entity, saves and commits it, and reloads the request. That reloaded
 * request drives the payroll sync and the mail. Mail text comes from GetEmailTemplateForRequest,
 * which picks a template and fills it through the razor engine with fields from GetTemplateFields.
 * AutoApprovedSignature replays stored signatures through the same SaveSignature path. LogData is
 * shared state that must be set before each save.
 */
using AutoMapper;
using BLL.Workflow._IAppServices.RecruitRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.General;
using Models.Workflow.RecruitRequests.Dto;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices.RecruitRequests
{
    public class NewHireRequestSignatureAppService : WFCommonRequestFunctions, INewHireRequestSignatureAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        #region base

        /// <summary>
        /// The same unit of work and mapper go to the base class and into these fields, so writes
        /// made here and by base helpers share one unit of work and are saved by one Commit.
        /// </summary>
        public NewHireRequestSignatureAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
         : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        #region Signature 

        /// <summary>
        /// Checks run in a fixed order and any failure throws CustomException before anything is
        /// written. The order is: the closing-period check on the hiring date, then the after-track
        /// recipients, then the comment rules, then the stored signature's turn and owner.
        /// </summary>
        private void ValidateSaveSignature(NewHireRequestSignatureDto dto)
        {
            var request = _unitOfWork.NewHireRequestRepo.GetById(dto.NewHireRequestCode);
            var type = _unitOfWork.WfCommenRepo.GetRequestType(Convert.ToByte(DAL.Workflow.RequestType.NewHireRequest));
            // A null HiringDate becomes DateTime.MinValue here, so the closing check still runs
            // with that date.
            ValidateClosingRequest((int)DAL.Workflow.RequestType.NewHireRequest, request.HiringDate.GetValueOrDefault(), dto.UserCode, false);

            if (type.SendEmailNotification)
            {
                // The request must have at least one signature row, because Max on an empty
                // sequence throws.
                var maxTrack = request.NewHireRequestSignatures.Select(x => x.StepNumber).Max();
                // The signature code in the DTO is expected to be one of this request's
                // signatures; its StepNumber is read straight off the match.
                var currentTrack = request.NewHireRequestSignatures.FirstOrDefault(x =>
                            x.NewHireRequestSignatureCode == dto.NewHireRequestSignatureCode).StepNumber;

                // The recipient check applies only when the signature is on the last step. For
                // example, with steps 1, 2 and 3 it runs only when step 3 is signed, and only if
                // the track lists after-track user types.
                if (maxTrack == currentTrack && !string.IsNullOrEmpty(request.TrackCodeNavigation.SendEmailAfterTrackToUserTypes))
                {
                    // The setting is a comma-separated list of numbers, so "2,5" gives [2, 5]. An
                    // entry that is not a number makes int.Parse throw.
                    var userTypes = request.TrackCodeNavigation.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();

                    foreach (var userType in userTypes)
                    {
                        // The employee is always resolved from the request's creator, so each user
                        // type in the loop is checked against the same employee.
                        var employeeCode = GetEmployeeCodeByUserId(request.CreatedBy);

                        if (GetEmployeeByUserType(employeeCode,
                            userType,
                             default) == null)
                        {
                            // A missing recipient for a listed user type blocks the save unless
                            // the track sets SkippSendEmailAfterTrack.
                            if (!request.TrackCodeNavigation.SkippSendEmailAfterTrack)
                                throw new CustomException(
                                    Models.Workflow.Resource.WorkflowCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist);
                        }
                    }
                }
            }

            // A missing comment is checked per Approved value. Values 2 and 1 need a comment only
            // when the request-type setting makes it mandatory. Value 3 needs one in every case.
            if (dto.Approved == 2 && (string.IsNullOrEmpty(dto.SignatureComment)))
            {
                if (_unitOfWork.WfCommenRepo.CheckSignatureRefusedComentMandatory(Convert.ToByte(RequestType.NewHireRequest)))
                {
                    throw new CustomException(
                        Models.Workflow.Resource.WorkflowCommonRes.MsgSignatureRefusedComentMandatory);
                }
            }
            else if (dto.Approved == 1 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (_unitOfWork.WfCommenRepo.CheckSignatureApprovedComentMandatory(Convert.ToByte(RequestType.NewHireRequest)))
                {
                    throw new CustomException(Models.Workflow.Resource.WorkflowCommonRes.MsgSignatureApprovedComentMandatory);
                }
            }
            else if (dto.Approved == 3 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                throw new CustomException(Models.Workflow.Resource.WorkflowCommonRes.SignatureCommentInverseRequired);
            }

            // Turn and owner are read from the stored signature rather than from the DTO, so a
            // client cannot claim a turn it does not hold.
            var signatureDto = GetSignatureById(dto.NewHireRequestSignatureCode.GetValueOrDefault());

            if (signatureDto.Turn == (int)Approve.Taken)
            {

                throw new CustomException(Models.Workflow.Resource.WorkflowCommonRes.SignatureActionTaken);
            }

            if (signatureDto.Turn == (int)Approve.NotPendingYourTurn)
            {
                throw new CustomException(Models.Workflow.Resource.WorkflowCommonRes.SignatureNotPendingYourTurn);
            }

            // The signature must belong to the calling user even when it is pending.
            if (signatureDto.UserCode != dto.UserCode)
            {
                throw new CustomException(Models.Workflow.Resource.WorkflowCommonRes.SignatureNotPendingInThisUser);
            }
        }

        /// <summary>
        /// Returns the value from the repository save. SendMail treats that value as the next
        /// user's track code and sends the "next signer" template only when it is positive.
        /// </summary>
        public int SaveSignature(NewHireRequestSignatureDto dto)
        {
            // LogData is copied onto the unit of work before any write so that the repository save
            // is logged with the caller's header data.
            _unitOfWork.LogData = LogData;

            ValidateSaveSignature(dto);

            // The time is taken from SignatureDate as 24-hour text, so 14:05:09 gives "14:05:09".
            // A null date gives DateTime.MinValue and "00:00:00".
            dto.SignatureTime = dto.SignatureDate.GetValueOrDefault().ToString("HH:mm:ss");
            dto.SignatureDateHijri =
                DateUtilities.ConvertDateToHijri(dto.SignatureDate.GetValueOrDefault(), default);

            // Turn is set to 1 before mapping. GetRequestSignaturesByUser lists only Turn values 0
            // and 1.
            dto.Turn = 1;

            var signature = _mapper.Map<WF_NewHireRequestSignature>(dto);

            // The out value from the repository is not used by this method.
            var result = _unitOfWork.NewHireRequestSignatureRepo.SaveSignature(signature, RequestType.NewHireRequest, out int newVacationCode);

            // Commit happens before the payroll sync and the mail so that the reloaded request
            // shows the department approval produced by this signature.
            _unitOfWork.Commit();   //save all data to db

            //sync with payroll
            var newHireRequestDto = _mapper.Map<NewHireRequestDto>(_unitOfWork.NewHireRequestRepo.GetById(dto.NewHireRequestCode));

            // Payroll is synced only when the reloaded request is Approved; otherwise the call
            // returns at once.
            SyncNewHireRequestWithPayRoll(newHireRequestDto);

            //send mail
            try
            {
                // Mail errors are swallowed. The signature is already committed and synced, so a
                // mail failure does not change the returned result.
                SendMail(dto, result, newHireRequestDto);
            }
            catch (Exception)
            {

            }

            return result;
        }

        /// <summary>
        /// Any department approval other than Approved returns without building a model. This
        /// includes in-process and refused requests.
        /// </summary>
        private void SyncNewHireRequestWithPayRoll(NewHireRequestDto newHireRequest)
        {
            if (newHireRequest.DepartmentApproval != Convert.ToByte(ApprovalStatus.Approved))
                return;

            var model = new RequestsSignatureModel()
            {
                MainType = (int)newHireRequest.MainType,
                RequestCode = newHireRequest.NewHireRequestCode,
                RequestTypeCode = Convert.ToByte(RequestType.NewHireRequest)
            };

            SyncWithPayRollRepo(model);

        }

        /// <summary>
        /// Nothing is sent, and an empty list is returned, unless SendMailData.IsSendMail is set.
        /// SaveSignature does not use the returned list.
        /// </summary>
        private List<int> SendMail(NewHireRequestSignatureDto dto, int userCode, NewHireRequestDto requestDto)
        {
            var users = new List<int>();

            if (SendMailData.IsSendMail)
            {
                var signatoryEmployeeTypeCode = _unitOfWork.EmployeeRepo.GetEmployeeType(0, UserType.CurrentUser, dto.UserCode);
                var signatoryEmployee = GetEmployeeByUserType(signatoryEmployeeTypeCode, UserType.CurrentUser, dto.UserCode);

                var employeeAfterTrackEmailTemplate = new EmailTemplateDto();

                // An after-track template is built only once the request has left InProcess. An
                // Approved request uses the track's after-track template code; any other final
                // status uses the refused template code.
                if (requestDto.DepartmentApproval != Convert.ToByte(ApprovalStatus.InProcess))
                {
                    var track = _unitOfWork.TrackRepo.GetById(requestDto.TrackCode);

                    var templateAfterTrack = requestDto.DepartmentApproval == Convert.ToByte(ApprovalStatus.Approved)
                        ? track.EmailAfterTrackTemplateCode
                        : track.EmailUserTypeRefusedAfterTrackTemplateCode;

                    employeeAfterTrackEmailTemplate =
                        GetEmailTemplateForRequest(requestDto, dto.Approved, signatoryEmployee, null,
                            templateAfterTrack);
                }

                // Three templates travel together. The first is the decision template chosen by
                // the signer's Approved value. The second is a "next signer" template built with
                // type 0, and it stays null when the save result is zero or less. The third is the
                // after-track template, which stays an empty DTO while the request is still in
                // process.
                var signatureMail = new SignatureMailDto()
                {
                    RequestCreatedBy = requestDto.CreatedBy,
                    NextUserTrackCode = userCode,
                    RequestId = requestDto.NewHireRequestCode.GetValueOrDefault(),
                    RequestTypeId = (int)RequestType.NewHireRequest,
                    TrackCode = requestDto.TrackCode,
                    UserId = dto.UserCode,
                    Approved = dto.Approved,
                    DepartmentApproval = requestDto.DepartmentApproval,
                    emailTemplate = GetEmailTemplateForRequest(requestDto, dto.Approved, signatoryEmployee, null),
                    sendingEmailTemplate = userCode <= 0 ? null : GetEmailTemplateForRequest(requestDto, 0, signatoryEmployee, null),
                    emailTemplateAfterTrack = employeeAfterTrackEmailTemplate
                };

                users = SendSignaturedMail(signatureMail);
            }

            return users;
        }


        /// <summary>
        /// Pages the signatures assigned to one user with Turn 0 or 1. Each row is projected with
        /// request fields and status names in the current language. HaveAnyApproval is a repository
        /// call made inside the projection for every row.
        /// </summary>
        public PagingResult<NewHireRequestDto> GetRequestSignaturesByUser(RequestSearchDto searchDto)
        {

            var searchModel = _mapper.Map<RequestSearchModel>(searchDto);

            var draftList = _unitOfWork.NewHireRequestSignatureRepo
                .GetNewHireRequestSignaturesByUser(searchModel)
                .Where(p => p.Turn == 0 || p.Turn == 1)
                .Where(p => p.UserCode == searchModel.SrchUserId)
                .AsNoTracking()
                .AsQueryable()

                .Select(p => new NewHireRequestDto()
                {
                    NewHireRequestCode = p.NewHireRequestCode,
                    NewHireRequestSignatureCode = p.NewHireRequestSignatureCode,
                    SignatureApprove = p.Approved,
                    EmployeeCode = p.NewHireRequestCodeNavigation.EmployeeCode,
                    Name = p.NewHireRequestCodeNavigation.Name,
                    Arabic_Name = p.NewHireRequestCodeNavigation.Arabic_Name,
                    DepartmentApproval = p.NewHireRequestCodeNavigation.DepartmentApproval,
                    CreationDate = p.NewHireRequestCodeNavigation.CreationDate,
                    DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage ==
                                DAL.Workflow.Languages.Arabic
                                ? p.NewHireRequestCodeNavigation.DepartmentApprovalNavigation.RequestStatusName
                                : p.NewHireRequestCodeNavigation.DepartmentApprovalNavigation.RequestStatusNameEn,
                    HRApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage ==
                                DAL.Workflow.Languages.Arabic
                                ? p.NewHireRequestCodeNavigation.HrapprovalNavigation.RequestStatusName
                                : p.NewHireRequestCodeNavigation.HrapprovalNavigation.RequestStatusNameEn,
                    SignatureComment = p.SignatureComment,
                    Comment = p.NewHireRequestCodeNavigation.Comment,
                    SignatureCommentInverse = p.SignatureCommentInverse,
                    HaveAnyApproval = _unitOfWork.NewHireRequestRepo.CheckNewHireRequestHaveAnyApproval(p.NewHireRequestCode),
                    MainType = p.NewHireRequestCodeNavigation.MainType

                })
                .OrderByDescending(p => p.NewHireRequestSignatureCode)

                .ToPagingResult(searchDto.PagingRequest);


            // An empty page throws NotExistException instead of returning an empty result.
            if (draftList.Count == 0)
                throw new NotExistException(Models.Workflow.Resource.ValidationMessageRes.MsgRequestNotExist);


            // The loaded page is sorted again in memory by descending signature code, the same
            // order the query used.
            draftList.Items = draftList.Items.OrderByDescending(p => p.NewHireRequestSignatureCode).ToList();
            return draftList;
        }

        public NewHireRequestSignatureDto GetSignatureById(int NewHireRequestSignatureCode)
        {
            return _mapper.Map<NewHireRequestSignatureDto>(_unitOfWork.NewHireRequestSignatureRepo.GetSignatureById(NewHireRequestSignatureCode));
        }
        /// <summary>
        /// The base template is chosen by emptype: Employee and DirectManager each have their own
        /// template, and any other value uses the general one. The level code comes from the
        /// request creator's employee info, not from the signer. A templateAfterTrack code replaces
        /// that choice completely.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForRequest(NewHireRequestDto newHireRequestDto, byte emptype, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, int? templateAfterTrack = default)
        {
            // The request must have a CreatedByNavigation with an EmployeeCode, because .Value is
            // read directly.
            EmployeeInfo signatory = _unitOfWork.EmployeeRepo.GetEmployeeInfo(newHireRequestDto.CreatedByNavigation.EmployeeCode.Value, ApplicationContext.AppConfiguration.CurrentLanguage, SharedKernel.Global.DatabaseType.WFDatabase);

            var emailTemplate = new EmailTemplateDto();

            if (emptype == (byte)EmployeeType.Employee)
            {
                emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)commonEmailTemplates.NewHireRequestEmployee, signatory.LevelCode.GetValueOrDefault(), default));

            }
            else if (emptype == (byte)EmployeeType.DirectManager)
            {
                emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)commonEmailTemplates.NewHireRequestManager, signatory.LevelCode.GetValueOrDefault(), default));
            }
            else
            {
                emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)commonEmailTemplates.NewHireRequest, signatory.LevelCode.GetValueOrDefault(), default));
            }

            if (templateAfterTrack.HasValue)
            {
                emailTemplate = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplateByCode(templateAfterTrack.GetValueOrDefault()));
            }

            WfRequestType requestType = _unitOfWork.WfCommenRepo.GetRequestType((byte)RequestType.NewHireRequest);

            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);

            // The signature link is built with 0 as its last argument for every template.
            var templateFields = GetTemplateFields(
                signatureLink: GetSignatureLink(requestTypeDto, newHireRequestDto.NewHireRequestCode.GetValueOrDefault(), 0),
                newHireRequest: newHireRequestDto,
                signatoryEmployee,
                receiverUser

            );

            // The body is always rendered. MessageTemplate is rendered and then stripped of HTML
            // only when it is non-empty.
            emailTemplate.Body = razor.RazorParse(emailTemplate.Body, templateFields);

            if (!string.IsNullOrEmpty(emailTemplate.MessageTemplate))
            {
                emailTemplate.MessageTemplate = razor.RazorParse(emailTemplate.MessageTemplate, templateFields);
                emailTemplate.MessageTemplate = razor.HTMLStripper(emailTemplate.MessageTemplate);
            }

            // A subject append code adds the creator's name, so the subject "New hire" with an
            // Arabic-name code becomes "New hire " followed by that name. A code not handled by
            // the switch adds an empty string, which leaves a trailing space.
            if (emailTemplate.SubjectAppendCode.HasValue)
            {
                string appendResult = string.Empty;

                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeArabicName:
                        appendResult = signatory.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeEnglishName:
                        appendResult = signatory.English_Name;
                        break;
                }

                emailTemplate.Subject = $"{emailTemplate.Subject} {appendResult}";
            }


            return emailTemplate;
        }

        /// <summary>
        /// A null signatory or receiver gives empty name fields, so templates can be rendered
        /// without a receiver; every caller here passes null.
        /// </summary>
        private static NewHireRequestFields GetTemplateFields(string signatureLink, NewHireRequestDto newHireRequest, EmployeeDto signatoryEmployee, EmployeeDto receiverUser)
        {
            return new NewHireRequestFields()
            {
                EmployeeCode = newHireRequest.EmployeeCode.ToString(),
                Name = newHireRequest.Name,
                Arabic_Name = newHireRequest.Arabic_Name,
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,
                SignatureLink = signatureLink,
            };
        }
        #endregion

        /// <summary>
        /// Each id is processed on its own. The stored signature is overwritten with the shared
        /// decision values and sent through SaveSignature, so the normal validation, commit,
        /// payroll sync and mail all apply. A failure on one id is swallowed and the loop moves on
        /// to the next.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            foreach (var item in signatureIdz)
            {
                try
                {

                    // The long id is cast to int before the lookup.
                    var dbSignatureData = _unitOfWork.NewHireRequestSignatureRepo
                        .GetSignatureById((int)item);

                    // LogData is rebuilt for each signature's owner before SaveSignature copies it
                    // onto the unit of work, so each auto-approval is logged under that signer.
                    LogData = HeaderData.CreateAutoApproveRequestLogData(dbSignatureData.UserCode, (int)AppActions.AutoApproveSignature);

                    dbSignatureData.SignatureDate = signature.SignatureDate;
                    dbSignatureData.SignatureTime = signature.SignatureTime;
                    dbSignatureData.SignatureDateHijri = signature.SignatureDateHijri;
                    dbSignatureData.Turn = signature.Turn;
                    dbSignatureData.Approved = signature.Approved;
                    dbSignatureData.SignatureComment = signature.SignatureComment;

                    var signatureDto = _mapper.Map<WF_NewHireRequestSignature, NewHireRequestSignatureDto>(dbSignatureData);

                    SaveSignature(signatureDto);
                }
                catch (Exception)
                {
                }
            }
        }
    }


}
