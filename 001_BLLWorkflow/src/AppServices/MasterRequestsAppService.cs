using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Helpdesk;
using Models.Workflow.Resource;
using DALTATO.Exceptions;
using DALTATO.WorkItems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// Shared workflow of the master requests: adds, edits and removes a request and builds its
    /// signature chain along the request's track. Nothing is committed here; the caller commits.
    /// </summary>
    public class MasterRequestsAppService : WFCommonRequestFunctions, IMasterRequestsAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public MasterRequestsAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public WfRequestTypeDto GetRequestTypeById(int id)
        {
            return _mapper.Map<WfRequestTypeDto>(_unitOfWork.MasterRequestRepo.GetRequestTypeById(id));
        }

        #region Add / Edit / Remove

        /// <summary>
        /// Maps and stages the new request with its signature chain; the caller commits.
        /// </summary>
        public WfMasterRequest Add(WfMasterRequestDto dto, out List<EmployeeDto> lstMailAddresses, bool cantAddOtherReqWhenHavePending = false)
        {
            _unitOfWork.LogData = LogData;
            ValidateDuplicate(dto, cantAddOtherReqWhenHavePending);
            SetHijriDates(dto);
            var entity = _mapper.Map<WfMasterRequest>(dto);
            _unitOfWork.MasterRequestRepo.Add(entity);
            SaveRequestSignatures(entity, true, out lstMailAddresses, dto.AssignmentCode);
            return entity;
        }

        /// <summary>
        /// Maps and stages the changed request. The chain is rebuilt only when the
        /// WFDeleteSignatureAndAddInRequestModified setting allows it; the caller commits.
        /// </summary>
        public WfMasterRequest Edit(WfMasterRequestDto dto, out List<EmployeeDto> lstMailAddresses, bool cantAddOtherReqWhenHavePending = false)
        {
            _unitOfWork.LogData = LogData;
            ValidateDuplicate(dto, cantAddOtherReqWhenHavePending);
            SetHijriDates(dto);
            var entity = _mapper.Map<WfMasterRequest>(dto);
            _unitOfWork.MasterRequestRepo.Edit(entity);
            SaveRequestSignatures(entity, false, out lstMailAddresses, dto.AssignmentCode);
            return entity;
        }

        /// <summary>
        /// Only the creator may remove a request, and only while no signer has acted on it. The
        /// request and its file rows are staged for deletion; the caller commits.
        /// </summary>
        public Task Remove(WfMasterRequest entity, int actionBy)
        {
            if (entity.CreatedBy != actionBy || entity.WfMasterRequestsSignatures.Any(s => s.Approved != (byte)Approved.Pending))
                throw new CustomException(WorkflowCommonRes.MsgCantDeleteRequestHaveAction);

            _unitOfWork.MasterRequestRepo.RemoveOldMasterRequestsFiles(entity.MasterRequestCode);
            _unitOfWork.MasterRequestRepo.Remove(entity);
            return Task.CompletedTask;
        }

        /// <summary>
        /// With IsApplyDuplicate, or when a pending request of the type blocks new ones, the request
        /// must not repeat one of the same type for the same employee.
        /// </summary>
        private void ValidateDuplicate(WfMasterRequestDto dto, bool cantAddOtherReqWhenHavePending)
        {
            if ((dto.IsApplyDuplicate || cantAddOtherReqWhenHavePending)
                && !_unitOfWork.MasterRequestRepo.ValidateDuplicateRequest(dto.MasterRequestCode, dto.RequestTypeCode, dto.EmployeeCode, dto.RequestDate, cantAddOtherReqWhenHavePending))
                throw new ConflictException(ValidationMessageRes.MsgDuplicateRequest);
        }

        private static void SetHijriDates(WfMasterRequestDto dto)
        {
            if (string.IsNullOrEmpty(dto.RequestDateHijri) && dto.RequestDate.HasValue)
                dto.RequestDateHijri = DateUtilities.ConvertDateToHijri(dto.RequestDate.Value, 0);
            if (string.IsNullOrEmpty(dto.CreationDateHijri))
                dto.CreationDateHijri = DateUtilities.ConvertDateToHijri(dto.CreationDate, 0);
        }

        protected async Task RemoveAttachmentListFiles(WfMasterRequest entity)
        {
            await RemoveAttachmentListFiles(entity.RequestTypeCode, entity.MasterRequestCode);
        }

        /// <summary>
        /// Deletes the attachment folders of the request's signature steps.
        /// </summary>
        protected Task RemoveAttachment(WfMasterRequest entity)
        {
            var localStorageManagement = new LocalStorageManagement();
            foreach (var stepNumber in entity.WfMasterRequestsSignatures.Select(s => s.StepNumber).Distinct())
            {
                var path = localStorageManagement.GetWorkFlowPathAttachmentForSignature(entity.MasterRequestCode, (RequestType)entity.RequestTypeCode, stepNumber);
                if (System.IO.Directory.Exists(path))
                    System.IO.Directory.Delete(path, true);
            }
            return Task.CompletedTask;
        }

        #endregion

        #region Signatures

        public List<EmployeeDto> SaveRequestSignatures(WfMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, int? assignmentCode = null, string hirarchyCode = "", string otherSectionCode = "")
        {
            return BuildSignatures(entity, isAdd, out lstMailAddresses, false, detail => assignmentCode.HasValue
                ? _unitOfWork.EmployeeRepo.GetEmployeeTypeAcadmicSection(entity.EmployeeCode.GetValueOrDefault(), detail.UserTypeId, detail.UserId, assignmentCode.Value)
                : _unitOfWork.EmployeeRepo.GetEmployeeType(entity.EmployeeCode.GetValueOrDefault(), detail.UserTypeId, detail.UserId, hirarchyCode, otherSectionCode));
        }

        /// <summary>
        /// Like SaveRequestSignatures, and each signature keeps its step's recommend-only flag.
        /// </summary>
        public List<EmployeeDto> SaveRenewContractRequestSignatures(WfMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, string hirarchyCode = "", string otherSectionCode = "")
        {
            return BuildSignatures(entity, isAdd, out lstMailAddresses, true, detail =>
                _unitOfWork.EmployeeRepo.GetEmployeeType(entity.EmployeeCode.GetValueOrDefault(), detail.UserTypeId, detail.UserId, hirarchyCode, otherSectionCode));
        }

        /// <summary>
        /// Like SaveRequestSignatures, but each step's signer is resolved in the given section.
        /// </summary>
        protected List<EmployeeDto> SaveRequestSignaturesWithSectionMangerApproval(WfMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, string sectionCode)
        {
            return BuildSignatures(entity, isAdd, out lstMailAddresses, false, detail =>
                _unitOfWork.EmployeeRepo.GetEmployeeTypeBySection(detail.UserTypeId, detail.UserId, sectionCode));
        }

        /// <summary>
        /// Walks the track steps in order. A step whose user is missing or inactive stops the save
        /// unless the step is skippable, a delegation active on the creation date replaces the
        /// signer, and on tracks that ignore duplicates a user already in the chain is left out.
        /// Steps are renumbered without gaps. On an ordered track only the first step waits on its
        /// signer; the others wait their turn. lstMailAddresses gets the signers to notify now;
        /// the returned list holds every signer of the chain.
        /// </summary>
        private List<EmployeeDto> BuildSignatures(WfMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, bool renewContract, Func<WfTrackDetail, int?> employeeType)
        {
            bool addSignaturesAndAllowModifications = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKeys.WFDeleteSignatureAndAddInRequestModified)));
            lstMailAddresses = new List<EmployeeDto>();
            var chain = new List<EmployeeDto>();
            var track = _unitOfWork.TrackRepo.GetById(entity.TrackCode);
            var signatures = new List<WfMasterRequestsSignature>();
            int num = 0;
            int? firstStep = null;

            foreach (var item in track.WfTrackDetails.OrderBy(p => p.StepNumber).ToList())
            {
                var user = GetEmployeeByUserType(employeeType(item), item.UserTypeId, item.UserId);
                if (user == null || user.UserId == 0)
                {
                    if (!item.Skippable)
                        throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(item.UserTypeId)));
                    user = null;
                }
                else if (user.Active == (byte)GeneralStatus.NotActive)
                {
                    if (!item.Skippable)
                        throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(user.UserId), GetUserTypeName(item.UserTypeId)));
                    user = null;
                }

                if (user != null)
                {
                    var delegation = MapFromEmpDelegation(_unitOfWork.EmployeeDelegationRepo.GetDelegatorUserId(entity.CreationDate, user.EmployeeCode, (RequestType)entity.RequestTypeCode, entity.EmployeeCode));
                    if (delegation != null)
                    {
                        if (delegation.UserId == 0)
                            throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(item.UserTypeId)));
                        if (delegation.Active == (byte)GeneralStatus.NotActive)
                            throw new CustomException(string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(delegation.UserId), GetUserTypeName(item.UserTypeId)));
                        user = delegation;
                    }
                }

                if (user == null || (track.IgnoreDuplicateUser && signatures.Any(x => x.UserCode == user.UserId)))
                {
                    num++;
                    continue;
                }

                int stepNumber = item.StepNumber - num;
                firstStep ??= stepNumber;
                bool yourTurn = !track.IsOrdered || stepNumber == firstStep;
                signatures.Add(new WfMasterRequestsSignature
                {
                    MasterRequestCode = entity.MasterRequestCode,
                    UserCode = user.UserId,
                    UserTypeCode = item.UserTypeId,
                    StepNumber = stepNumber,
                    Approved = (byte)Approved.Pending,
                    Turn = yourTurn ? (byte)WfTurns.SignaturePendingYourTurn : (byte)WfTurns.SignaturePendingTurnOfOthers,
                    IsRecommandOnly = renewContract && item.IsRecommandOnly
                });
                chain.Add(user);
                if (yourTurn)
                    lstMailAddresses.Add(user);
            }

            if (!signatures.Any())
                throw new CustomException(WorkflowCommonRes.TrackCodeRequired);

            if (isAdd || addSignaturesAndAllowModifications)
            {
                entity.WfMasterRequestsSignatures = signatures;
                _unitOfWork.MasterRequestRepo.SaveRequestSignatures(entity);
            }
            return chain;
        }

        public List<MasterRequestsConditionDto> GetMasterRequestsCondition(int? masterRequestCode)
        {
            return _mapper.Map<List<MasterRequestsConditionDto>>(_unitOfWork.MasterRequestRepo.GetMasterRequestsCondition(masterRequestCode.GetValueOrDefault()));
        }

        #endregion

        #region Helpdesk work items

        private readonly WorkItemTrackerClient _workItemTracker = new WorkItemTrackerClient();

        /// <summary>
        /// Opens the helpdesk request's work item in the outside tracker, records it on the request
        /// and commits; returns the work item id.
        /// </summary>
        public async Task<int> CreateWorkItemAsync(int masterRequestCode)
        {
            var request = _unitOfWork.HelpdeskRequestRepo.GetById(masterRequestCode);
            var helpdeskRequest = request.HelpdeskRequestNavigation;
            int workItemId = await _workItemTracker.CreateWorkItemAsync(string.Format("{0} {1}", GetHelpdeskTypeName(helpdeskRequest.HelpdeskTypeCode), masterRequestCode), request.Notes);
            helpdeskRequest.AzureDevOpsWorkItemId = workItemId;
            helpdeskRequest.HelpdeskStatusCode = (int)HelpdeskStatus.New;
            _unitOfWork.HelpdeskRequestRepo.UpdateWorkItemData(masterRequestCode, workItemId, (int)HelpdeskStatus.New, null);
            _unitOfWork.Commit();
            return workItemId;
        }

        /// <summary>
        /// Sets the work item back to Active in the outside tracker.
        /// </summary>
        protected async Task ReopenWorkItemStatusAsync(int workItemId)
        {
            if (!await _workItemTracker.SetStateAsync(workItemId, HelpdeskStatus.Active.ToString()))
                throw new NotExistException(ValidationMessageRes.MsgCallTechnicalSupport);
        }

        /// <summary>
        /// The work item's state and latest customer comment as the outside tracker reports them.
        /// </summary>
        protected async Task<WorkItemStatus> GetWorkItemStatusAsync(int workItemId)
        {
            var state = await _workItemTracker.GetStateAsync(workItemId);
            if (state == null)
                throw new NotExistException(ValidationMessageRes.MsgCallTechnicalSupport);
            return new WorkItemStatus { Status = state.Value.State, CustomerComment = state.Value.Comment };
        }

        /// <summary>
        /// The helpdesk status of a work item state (New, Active, Resolved, Closed; Done counts as
        /// Closed). An unknown state keeps the request Active.
        /// </summary>
        protected int HelpdeskRequestMapWorkItemStatusToHelpdeskStatusEnum(string workItemStatus)
        {
            if (string.Equals(workItemStatus, "Done", StringComparison.OrdinalIgnoreCase))
                return (int)HelpdeskStatus.Closed;
            return Enum.TryParse(workItemStatus, true, out HelpdeskStatus status) ? (int)status : (int)HelpdeskStatus.Active;
        }

        protected string GetHelpdeskStatusName(int helpdeskStatusCode)
        {
            return WorkflowCommonRes.ResourceManager.GetString("HelpdeskStatus" + (HelpdeskStatus)helpdeskStatusCode, WorkflowCommonRes.Culture) ?? helpdeskStatusCode.ToString();
        }

        /// <summary>
        /// The name of the helpdesk type from the resources (HelpdeskType{code}), else its code.
        /// </summary>
        protected string GetHelpdeskTypeName(int helpdeskTypeCode)
        {
            return WorkflowCommonRes.ResourceManager.GetString("HelpdeskType" + helpdeskTypeCode, WorkflowCommonRes.Culture) ?? helpdeskTypeCode.ToString();
        }

        #endregion

        #region Mail and notifications

        /// <summary>
        /// Mails the first signers of a new request and tells them in the application, when mail
        /// is switched on for this call.
        /// </summary>
        protected void CheckAndSendEmail(WfMasterRequestDto model, List<EmployeeDto> managers, int createdBy)
        {
            if (SendMailData == null || !SendMailData.IsSendMail || managers == null || !managers.Any())
                return;
            if (SendMailData.IsGeneralPassword)
            {
                var alternateReceiveEmail = Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKey.AlternateReceiveEmail)));
                UpdateMailingList(managers, alternateReceiveEmail);
            }
            var currentEmployee = GetEmployeeNameByUserId(createdBy);
            var emailTemplate = GetEmailTemplate(model, (byte)mobileNotificationTypes.RequestSignature, currentEmployee, managers);
            MessageService.SendMailWithEmbeddedImagesAsync((RequestType)model.RequestTypeCode, model.TrackCode, managers, null, null, emailTemplate.Subject, emailTemplate.Body, model.MasterRequestCode.GetValueOrDefault(), createdBy, SendMailData.IsSendMail);
            SendWorkFlowNotificationToUser(model.CreationDate, model.MasterRequestCode.GetValueOrDefault(), emailTemplate, managers.Select(x => x.UserId).Distinct().ToList(), createdBy);
        }

        /// <summary>
        /// The template of the request type for the given status, or the given template code, with
        /// its body and message parsed against the request.
        /// </summary>
        protected EmailTemplateDto GetEmailTemplate(WfMasterRequestDto dto, byte templateStatus, EmployeeDto currentEmployee, List<EmployeeDto> toMailingList, int? emailTemplateCode = null)
        {
            var employee = dto.EmployeeCode.HasValue ? _unitOfWork.EmployeeRepo.GetEmployeeInfo(dto.EmployeeCode.Value, ApplicationContext.AppConfiguration.CurrentLanguage) : null;
            var emailTemplate = emailTemplateCode.HasValue
                ? _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplateByCode(emailTemplateCode.Value))
                : _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate(templateStatus, employee?.LevelCode, dto.RequestTypeCode));
            if (emailTemplate == null)
                return new EmailTemplateDto();

            var requestType = GetRequestTypeById(dto.RequestTypeCode);
            var receiver = toMailingList?.FirstOrDefault();
            var fields = new MasterRequestFields
            {
                RequestCode = dto.MasterRequestCode.GetValueOrDefault(),
                RequestTypeName = requestType?.RequestTypeName,
                RequestTypeNameEn = requestType?.RequestTypeNameEn,
                RequestDate = dto.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                EmployeeCode = dto.EmployeeCode?.ToString(),
                EmployeeName = employee?.Name,
                EmployeeNameAr = employee?.Arabic_Name,
                SignatoryName = currentEmployee?.English_Name,
                SignatoryNameAr = currentEmployee?.Arabic_Name,
                ReceiverUserNameEn = receiver?.English_Name,
                ReceiverUserNameAr = receiver?.Arabic_Name,
                SignatureLink = requestType == null ? string.Empty : GetSignatureLink(requestType, dto.MasterRequestCode.GetValueOrDefault())
            };
            emailTemplate.Body = _razorTemplateEngine.RazorParse(emailTemplate.Body, fields);
            if (!string.IsNullOrEmpty(emailTemplate.MessageTemplate))
                emailTemplate.MessageTemplate = _razorTemplateEngine.HTMLStripper(_razorTemplateEngine.RazorParse(emailTemplate.MessageTemplate, fields));
            return emailTemplate;
        }

        /// <summary>
        /// The mobile template of the request type for the notice's TemplateStatus, filled from the
        /// request.
        /// </summary>
        protected MobileNotificationTemplateDto GetNotificationTemplate(WfMasterRequestDto dto, FirebaseNotificationCommenDto firebaseNotification)
        {
            var template = _mapper.Map<MobileNotificationTemplateDto>(_unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.TemplateStatus.GetValueOrDefault(), dto.RequestTypeCode));
            if (template == null)
                return new MobileNotificationTemplateDto();
            var requestType = GetRequestTypeById(dto.RequestTypeCode);
            var employee = firebaseNotification.CurrentEmployeeDto;
            var fields = new MasterRequestFields
            {
                RequestCode = dto.MasterRequestCode.GetValueOrDefault(),
                RequestTypeName = requestType?.RequestTypeName,
                RequestTypeNameEn = requestType?.RequestTypeNameEn,
                RequestDate = dto.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                EmployeeCode = dto.EmployeeCode?.ToString(),
                SignatoryName = employee?.English_Name,
                SignatoryNameAr = employee?.Arabic_Name
            };
            template.Body = _razorTemplateEngine.HTMLStripper(_razorTemplateEngine.RazorParse(template.Body ?? string.Empty, fields));
            template.Arabic_Body = _razorTemplateEngine.HTMLStripper(_razorTemplateEngine.RazorParse(template.Arabic_Body ?? string.Empty, fields));
            return template;
        }

        /// <summary>
        /// Mail attachments from the request's stored files.
        /// </summary>
        protected async Task<List<Attachment>> CheckGetAttachmentTomail(WfMasterRequestDto dto, List<Attachment> attachments)
        {
            var localStorageManagement = new LocalStorageManagement();
            var folder = localStorageManagement.GetWorkFlowPathAttachment(dto.MasterRequestCode.GetValueOrDefault(), (RequestType)dto.RequestTypeCode);
            foreach (var file in _unitOfWork.MasterRequestRepo.GetMasterRequestsFile(dto.MasterRequestCode.GetValueOrDefault()))
            {
                var path = System.IO.Path.Combine(folder, file.FileName);
                if (System.IO.File.Exists(path))
                    attachments.Add(new Attachment(path));
            }
            return await Task.FromResult(attachments);
        }

        /// <summary>
        /// Mail attachments from the files saved with the request's signatures.
        /// </summary>
        protected List<Attachment> GetAttachmentSigTomail(WfMasterRequestDto dto, WfMasterRequestsSignatureDto signature)
        {
            var attachments = new List<Attachment>();
            var localStorageManagement = new LocalStorageManagement();
            foreach (var file in _unitOfWork.MasterRequestRepo.GetMasterRequestsSignatureFiles(dto.MasterRequestCode.GetValueOrDefault()))
            {
                var stepNumber = _unitOfWork.MasterRequestRepo.GetSignatureStepNumber(file.MasterRequestSignatureCode);
                var folder = localStorageManagement.GetWorkFlowPathAttachmentForSignature(dto.MasterRequestCode.GetValueOrDefault(), (RequestType)dto.RequestTypeCode, stepNumber);
                var path = System.IO.Path.Combine(folder, file.FileName);
                if (System.IO.File.Exists(path))
                    attachments.Add(new Attachment(path));
            }
            return attachments;
        }

        #endregion
    }
}
