/*
 * Manages workflow request types and their email-notification setups, moving data between DTOs and
 * entities with AutoMapper and persisting through one unit of work. The write methods stage their
 * changes in the repository and then call Commit once; they return its result, except
 * TestSendEmailTo, which returns 1. Most reads start from the repository's full list of types and
 * narrow it by flags such as IsUsed, category, group or smart request. Several of them pick the
 * Arabic or English name from the current application language. After a successful commit, Save
 * also writes uploaded terms-and-conditions files to a folder for each request type.
 * GetSmartRequestTypes keeps only the types the current user has a privilege for, using a fixed
 * map from request type to privilege.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.BasicData.Resource;
using Models.Workflow.Resource;
using DALTATO.ArchitectureBase.APPServices.ApplicationServices;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DAL.Workflow.Models.cs.Workflow;
using System.Net.Mail;
using System.IO;
using System.IO.Compression;



namespace BLL.Workflow.AppServices.BasicData
{
    public class RequestTypeAppService : IRequestTypeAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Supplied by the caller through ILogData. Save, Remove, SaveWFSendEmailSetup and
        /// SaveRequestTypesClosingDate copy it onto the unit of work before changing data.
        /// SaveRequestsSettings and UpdateRequestType do not copy it.
        /// </summary>
        public LogData LogData { get; set; }



        /// <summary>
        /// Key is a request type id and value is the privilege code a user must hold to see that
        /// type in GetSmartRequestTypes. A smart type whose id is not a key here is never returned.
        /// Keys must be unique, because the collection initializer calls Add, and a repeated key
        /// would throw while the service is constructed.
        /// </summary>
        private Dictionary<int, int> RequestTypesPrivileges = new Dictionary<int, int>()
        {
            { (int)eWFRequestTypeCode.StuRegularExcuse,  (int)ePrivilageCode.TrainingRequestAdd } ,
            { (int)eWFRequestTypeCode.StuOfficialMission,  (int)ePrivilageCode.StudentOfficialMission } ,
              {(int)eWFRequestTypeCode.StuNormalPermission,  (int)ePrivilageCode.StudentNormalPermission} ,
            { (int)eWFRequestTypeCode.StuAbsenceException , (int)ePrivilageCode.StudentAbsent } ,
            { (int)eWFRequestTypeCode.StuRegularExcuseComittee,  (int)ePrivilageCode.GeneralExcuse } ,
            { (int)eWFRequestTypeCode.StuRequestTermination,  (int)ePrivilageCode.StudentSettlement } ,
            { (int)eWFRequestTypeCode.StuAbsence , (int)ePrivilageCode.StudentAbsence } ,
            { (int)eWFRequestTypeCode.StuRequestIntoToClassWithAbsenceLevel , (int)ePrivilageCode.StudentEntryLesson } ,
            { (int)eWFRequestTypeCode.DepartmentHelthPermission, (int)ePrivilageCode.DepartmentHelthPermission } ,
            { 27, 3473 } ,
                        { (int)eWFRequestTypeCode.AcceptOrRejectAddService,  (int)ePrivilageCode.AcceptOrRejectAddServicePage } ,
        };
        public RequestTypeAppService(
            IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Filtering and paging happen in the repository. This method only reshapes each row, so
        /// Count is the repository's total rather than the size of Items.
        /// </summary>
        public PagingResult<WfRequestTypeGridDto> GetAllSearch(RequestSearchDto search)
        {
            var searchModel = _mapper.Map<RequestSearchModel>(search);

            var result = _unitOfWork.RequestTypeRepo.GetAllSearch(searchModel);

            return new PagingResult<WfRequestTypeGridDto>
            {
                Items = result.Items.Select(p => new WfRequestTypeGridDto
                {
                    RequestTypeId = p.RequestTypeId,
                    RequestTypeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.English ?
                    p.RequestTypeNameEn : p.RequestTypeName,
                    SenderHostName = p.SenderHostName,
                    SenderFrom = p.SenderFrom,
                    SenderPassword = p.SenderPassword,
                    SenderUserName = p.SenderUserName,
                    SenderName = p.SenderName,
                    SendEmailNotification = p.SendEmailNotification,
                    SenderPort = p.SenderPort,
                    IsEnableSSL = p.IsEnableSSL,
                    SubmitAfterRequestDate = p.SubmitAfterRequestDate,
                    SubmitBeforRequestDate = p.SubmitBeforRequestDate,
                    IsUsed = p.IsUsed,
                    RequsetPrint = p.RequsetPrint,
                    IsMobile = p.IsMobile,
                    CanDelegation = p.CanDelegation,
                    FromEmployees = p.DisplayUserName == (int)WFDisplayUserNameTypes.Employee,
                    FromUsers = p.DisplayUserName == (int)WFDisplayUserNameTypes.User,
                    IsArchive = p.IsArchive,
                }).ToList(),
                Count = result.Count
            };
        }

        public async Task<WfRequestTypeOutDto> GetByIdWithGroups(int id)
        {
            var entity = await _unitOfWork.RequestTypeRepo.GetByIdWithGroups(id);

            return _mapper.Map<WfRequestTypeOutDto>(entity);
        }
        /// <summary>
        /// The id argument only chooses between insert and update. The row that gets updated is
        /// found by the RequestTypeId carried inside the model, not by id.
        /// </summary>
        public async Task<int> Save(WfRequestTypeDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<WfRequestTypeDto, WfRequestType>(model);

            // Zero means a new request type, so the whole mapped entity is added as it is.
            if (id == 0)
            {
                _unitOfWork.RequestTypeRepo.Add(entity);
            }
            else
            {
                // The stored row is loaded together with its groups, and only the fields listed
                // below are copied onto it. Every other column, such as the sender settings or
                // closing dates, keeps its stored value; those are changed through
                // SaveRequestsSettings and SaveRequestTypesClosingDate.
                var wfRequestType = await _unitOfWork.RequestTypeRepo.GetByIdWithGroups(entity.RequestTypeId);
                // The Arabic and English names change only for rows marked editable. The remaining
                // fields below are overwritten on every update.
                if (wfRequestType.IsEditable)
                {
                    wfRequestType.RequestTypeName = entity.RequestTypeName;
                    wfRequestType.RequestTypeNameEn = entity.RequestTypeNameEn;
                }
                wfRequestType.IsUsed = entity.IsUsed;
                wfRequestType.CanDelegation = entity.CanDelegation;
                wfRequestType.DisplayUserName = entity.DisplayUserName;
                wfRequestType.WorkedByDefaultContract = entity.WorkedByDefaultContract;
                wfRequestType.WorkedByAssignmentContract = entity.WorkedByAssignmentContract;
                wfRequestType.IsMobile = entity.IsMobile;
                // The group collection is replaced as a whole with the mapped one, not merged item
                // by item.
                wfRequestType.WFRequestTypeSubContractGroupNavigations = entity.WFRequestTypeSubContractGroupNavigations;
                wfRequestType.SendNotifToEmployee = entity.SendNotifToEmployee;
                wfRequestType.Hint = entity.Hint;
                wfRequestType.HintEn = entity.HintEn;
                wfRequestType.IsArchive = entity.IsArchive;
                wfRequestType.TermsAndConditionsFileNameAr = entity.TermsAndConditionsFileNameAr;
                wfRequestType.TermsAndConditionsFileNameEn = entity.TermsAndConditionsFileNameEn;
                _unitOfWork.RequestTypeRepo.Edit(wfRequestType);
            }

            // Files are written only when the commit affected at least one row, so an update that
            // changes nothing leaves the files on disk as they were.
            var result = _unitOfWork.Commit();

            if (result > 0)
            {
                // Each language's file goes to its own subfolder, "Arabic" or "English".
                // SaveByteFile clears that subfolder of other files, so only the latest upload for
                // each language remains.
                if (model.TermsAndConditionsFileAr != null)
                {
                    // entity.RequestTypeId is read after Commit so that, for an insert, the folder
                    // is named after the key assigned to the added entity.
                    SaveByteFile(model.TermsAndConditionsFileNameAr
                                       , model.TermsAndConditionsFileAr,
                                      entity.RequestTypeId, "RequestType", "Arabic");
                }
                if (model.TermsAndConditionsFileEn != null)
                {
                    SaveByteFile(model.TermsAndConditionsFileNameEn
                                     , model.TermsAndConditionsFileEn,
                                     entity.RequestTypeId, "RequestType", "English");
                }
            }

            // The id is copied back so the caller can see the new key. The return value is the
            // commit result, not the id.
            model.RequestTypeId = entity.RequestTypeId;
            return result;
        }

        public async Task<WfRequestTypeDto> GetById(int id)
        {
            var entity = await _unitOfWork.RequestTypeRepo.GetById(id);

            return _mapper.Map<WfRequestTypeDto>(entity);
        }
        public async Task<List<WfRequestTypeDto>> GetAll()
        {
            var list = await _unitOfWork.RequestTypeRepo.GetAllType();

            return _mapper.Map<List<WfRequestTypeDto>>(list);
        }
        /// <summary>
        /// A missing row raises CustomException with the "no data" message before any delete is
        /// staged.
        /// </summary>
        public async Task<int> Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            var entity = await _unitOfWork.RequestTypeRepo.GetById(id);
            if (entity == null)
            {
                throw new CustomException(BasicDataRes.NotExistdata);
            }


            // The check returns a status code. Minus two means the type is linked to an employee
            // track, minus one means it is linked to a track, and any other negative number gives
            // the generic "cannot delete" message. Zero or a positive number lets the delete go
            // ahead. For example, a check of minus three throws MsgRequestCannotDeleted.
            int check = _unitOfWork.RequestTypeRepo.RemoveCheckTrack(entity);
            // The message is chosen before the sign test, but it is only used when the check is
            // negative.
            string error =
                check == -2 ? ValidationMessageRes.MsgRequestTypeRelatedToEmpTrack : check == -1
                ? ValidationMessageRes.MsgRequestTypeRelatedToTrack :
                ValidationMessageRes.MsgRequestCannotDeleted;

            if (check < 0)
            {
                throw new CustomException(error);

            }

            _unitOfWork.RequestTypeRepo.Remove(entity);

            return _unitOfWork.Commit();
        }

        public List<WfRequestTypeDto> GetRequestTypes()
        {
            // Only types marked IsUsed are returned.
            List<WfRequestType> lstWfRequestTypes = _unitOfWork.RequestTypeRepo.GetAllTypeQueryable().Where(x => x.IsUsed == true).ToList();
            return _mapper.Map<List<WfRequestTypeDto>>(lstWfRequestTypes);
        }

        public List<WfRequestTypeDto> GetRequestTypesByMasterRequest(bool isMasterRequest)
        {
            // A type must be in use and must also match the requested master-request flag.
            var lstWfRequestTypes = _unitOfWork.RequestTypeRepo.GetAllTypeQueryable().Where(x => x.IsUsed == true && x.IsMasterRequest == isMasterRequest)
                .ToList();
            return _mapper.Map<List<WfRequestTypeDto>>(lstWfRequestTypes);
        }

        /// <summary>
        /// Only used types in the Employee category are considered. They are then split using the
        /// fixed list from RequestTypesNotHaveEmployee. With true, the types on that list are
        /// dropped; with false, only the types on that list are kept. Each used Employee-category
        /// type therefore shows up for exactly one of the two flag values.
        /// </summary>
        public List<WfRequestTypeListDto> GetRequestTypesWithoutAcademic(bool requestHaveEmployee)
        {
            var requestTypesNotHaveEmployee = RequestTypesNotHaveEmployee();
            var lstWfRequestTypes = _unitOfWork.RequestTypeRepo.GetAllTypeQueryable()
                .Where(x => x.IsUsed == true && x.CategoryCode == (int)eRequestsCategories.Employee).ToList();

            if (requestHaveEmployee)
            {
                lstWfRequestTypes = lstWfRequestTypes.Where(x => !requestTypesNotHaveEmployee.Contains(x.RequestTypeId)).ToList();
            }
            else
            {
                lstWfRequestTypes = lstWfRequestTypes.Where(x => requestTypesNotHaveEmployee.Contains(x.RequestTypeId)).ToList();
            }

            return _mapper.Map<List<WfRequestTypeListDto>>(lstWfRequestTypes);
        }

        /// <summary>
        /// A new list is built on every call, so a caller that changes the returned list does not
        /// affect later calls.
        /// </summary>
        public List<int> RequestTypesNotHaveEmployee()
        {
            var requestTypesNotHaveEmployee = new List<int>
            {
                (int)eWFRequestTypeCode.GeneralExcuseListCreation , (int)eWFRequestTypeCode.LeaveGroupCreation,
                (int)eWFRequestTypeCode.ReportMobileDeviceApplicationUsage,(int)eWFRequestTypeCode.LeavesGroupsComparison,
                (int)eWFRequestTypeCode.AddReportsPlatform , (int)eWFRequestTypeCode.JobSatisfactionPoll,
                (int)eWFRequestTypeCode.CrucialData,(int)eWFRequestTypeCode.GarpYearlyEnd,
                 (int)eWFRequestTypeCode.CampusTransportation,(int)eWFRequestTypeCode.ImportEmployeePerformanceEvaluation,
                (int)eWFRequestTypeCode.ImportEmployeesPerformanceEvaluationAtOnce,
                23, 28
            };

            return requestTypesNotHaveEmployee;
        }
        public List<WfRequestTypeListDto> GetRequestTypesAcademic()
        {
            // Unlike most of the other lookups here, this one does not filter on IsUsed, so
            // academic types that are not in use are returned too.
            var lstWfRequestTypes = _unitOfWork.RequestTypeRepo.GetAllTypeQueryable().Where(x => x.CategoryCode == (int)eRequestsCategories.Academic).ToList();
            return _mapper.Map<List<WfRequestTypeListDto>>(lstWfRequestTypes);
        }
        /// <summary>
        /// Returns one settings row per used type, with the sender, signature and submit-date
        /// fields that SaveRequestsSettings writes back.
        /// </summary>
        public List<WfRequestsSettingsGridDto> RequestsSettings()
        {
            var lstWfRequestTypes = _unitOfWork.RequestTypeRepo.GetAllTypeQueryable().Where(p => p.IsUsed == true).ToList();

            return lstWfRequestTypes.Select(p => new WfRequestsSettingsGridDto
            {
                RequestTypeId = p.RequestTypeId,
                RequestTypeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.English ?
                p.RequestTypeNameEn : p.RequestTypeName,
                SenderHostName = p.SenderHostName,
                SenderFrom = p.SenderFrom,
                SenderPassword = p.SenderPassword,
                SenderUserName = p.SenderUserName,
                SenderName = p.SenderName,
                SenderPort = p.SenderPort,
                IsEnableSSL = p.IsEnableSSL,
                SendEmailNotification = p.SendEmailNotification,
                RequsetPrint = p.RequsetPrint,
                SignatureApprovedCommentMandatory = p.SignatureApprovedCommentMandatory,
                SignatureRefusedComentMandatory = p.SignatureRefusedComentMandatory,
                AsyncWhatsAppMessage = p.AsyncWhatsAppMessage,
                SubmitAfterRequestDate = p.SubmitAfterRequestDate,
                SubmitBeforRequestDate = p.SubmitBeforRequestDate,
            }).ToList();
        }

        /// <summary>
        /// Each DTO is matched to its stored row with Single, which throws
        /// InvalidOperationException when no row, or more than one row, has that id; in that case
        /// Commit is never reached. Only the sender, submit-date, print, signature, WhatsApp and
        /// SSL fields are copied, and the other columns stay unchanged.
        /// </summary>
        public int SaveRequestsSettings(List<WfRequestsSettingsGridDto> requestsSettings)
        {
            var lstRequestTypesFromDb = _unitOfWork.RequestTypeRepo.GetAllTypeQueryable();
            var updatedRequestTypes = _mapper.Map<List<WfRequestType>>(requestsSettings);
            foreach (var updatedRequestType in updatedRequestTypes)
            {
                var requestTypeRow = lstRequestTypesFromDb.Single(p => p.RequestTypeId == updatedRequestType.RequestTypeId);
                requestTypeRow.SenderPort = updatedRequestType.SenderPort;
                requestTypeRow.SenderFrom = updatedRequestType.SenderFrom;
                requestTypeRow.SenderHostName = updatedRequestType.SenderHostName;
                requestTypeRow.SenderName = updatedRequestType.SenderName;
                requestTypeRow.SenderPassword = updatedRequestType.SenderPassword;
                requestTypeRow.SenderUserName = updatedRequestType.SenderUserName;
                requestTypeRow.SubmitBeforRequestDate = updatedRequestType.SubmitBeforRequestDate;
                requestTypeRow.SubmitAfterRequestDate = updatedRequestType.SubmitAfterRequestDate;
                requestTypeRow.SendEmailNotification = updatedRequestType.SendEmailNotification;
                requestTypeRow.RequsetPrint = updatedRequestType.RequsetPrint;
                requestTypeRow.SignatureRefusedComentMandatory = updatedRequestType.SignatureRefusedComentMandatory;
                requestTypeRow.SignatureApprovedCommentMandatory = updatedRequestType.SignatureApprovedCommentMandatory;
                requestTypeRow.AsyncWhatsAppMessage = updatedRequestType.AsyncWhatsAppMessage;
                requestTypeRow.IsEnableSSL = updatedRequestType.IsEnableSSL;

                _unitOfWork.RequestTypeRepo.SaveRequestsSettings(requestTypeRow);
            }
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// When no setup exists, a blank entity is mapped, so the caller gets default values.
        /// RequestTypeId is always set from the argument, so even a blank model belongs to the type
        /// that was asked for.
        /// </summary>
        public async Task<WFSendEmailSetupDto> SendNotificationEmailSetup(int requestTypeId)
        {
            var haveNotificationEmailSetup = await _unitOfWork.RequestTypeRepo.HaveNotificationEmailSetup(requestTypeId);

            WFSendEmailSetup entity;

            if (haveNotificationEmailSetup)
            {
                entity = await _unitOfWork.RequestTypeRepo.GetSendNotificationEmailSetup(requestTypeId);
            }
            else
            {
                entity = new WFSendEmailSetup();
            }

            var model = _mapper.Map<WFSendEmailSetupDto>(entity);

            if (haveNotificationEmailSetup)
            {
                // The comma-separated lists are parsed only for an existing setup that has a code,
                // because a blank setup has nothing to split.
                if (model.SendEmailSetupCode.HasValue)
                {
                    ParseAndAssignValues(model);
                }

            }

            model.RequestTypeId = requestTypeId;

            return model;
        }

        /// <summary>
        /// Each comma-separated string becomes a list of integers; for example, "2,4,8" becomes [2,
        /// 4, 8]. A null or empty string leaves its list property as the mapper set it. An empty or
        /// non-numeric piece, such as the middle one in "2,,4", makes int.Parse throw
        /// FormatException.
        /// </summary>
        private void ParseAndAssignValues(WFSendEmailSetupDto model)
        {
            if (!string.IsNullOrEmpty(model.FLevelHoursRepeatReminder))
                model.HoursRepeat = model.FLevelHoursRepeatReminder.Split(',').Select(int.Parse).ToList();

            if (!string.IsNullOrEmpty(model.FLevelBcc))
                model.FLevelBccs = model.FLevelBcc.Split(',').Select(int.Parse).ToList();

            if (!string.IsNullOrEmpty(model.FLevelCC))
                model.FLevelCCs = model.FLevelCC.Split(',').Select(int.Parse).ToList();

            if (!string.IsNullOrEmpty(model.UpLevelBcc))
                model.UpLevelBccs = model.UpLevelBcc.Split(',').Select(int.Parse).ToList();

            if (!string.IsNullOrEmpty(model.UpLevelCC))
                model.UpLevelCCs = model.UpLevelCC.Split(',').Select(int.Parse).ToList();
        }

        /// <summary>
        /// A SendEmailSetupCode of zero inserts a new setup, and any other value updates the row
        /// with that code. A null code is not equal to zero, so it takes the update branch, and
        /// GetValueOrDefault turns it into code 0.
        /// </summary>
        public int SaveWFSendEmailSetup(WFSendEmailSetupDto sendEmailSetupModel)
        {
            _unitOfWork.LogData = LogData;


            // With auto-approval, the escalation user type and the first-level hour window are set
            // to zero before mapping, so those values are stored as zero no matter what the client
            // sent.
            if (sendEmailSetupModel.AutoApprovalRequest)
            {
                sendEmailSetupModel.ToUpLevelUserTypeCode = 0;
                sendEmailSetupModel.FLevelFromHourCount = 0.0;
                sendEmailSetupModel.FLevelToHourCount = 0.0;
            }
            var entity = _mapper.Map<WFSendEmailSetupDto, WFSendEmailSetup>(sendEmailSetupModel);

            if (sendEmailSetupModel.SendEmailSetupCode == 0)
            {

                _unitOfWork.RequestTypeRepo.AddSendEmailSetup(entity);
            }
            else
            {
                entity.SendEmailSetupCode = sendEmailSetupModel.SendEmailSetupCode.GetValueOrDefault();
                _unitOfWork.RequestTypeRepo.EditSendEmailSetup(entity);
            }

            var result = _unitOfWork.Commit();

            // The code is copied back after Commit so that a newly inserted setup reports its key
            // to the caller.
            sendEmailSetupModel.SendEmailSetupCode = entity.SendEmailSetupCode;

            return result;
        }

        public async Task<List<SubContractGroupDto>> GetSubContractGroups()
        {
            var SubContractGroups = await _unitOfWork.RequestTypeRepo.GetSubContractGroups();
            return _mapper.Map<List<SubContractGroupDto>>(SubContractGroups);
        }

        public async Task<List<WFRequestTypeGroupDto>> GetRequestTypesGroupsAll()
        {
            var lstWFRequestTypeGroups = await _unitOfWork.RequestTypeRepo.GetRequestTypesGroupsAll();
            return _mapper.Map<List<WFRequestTypeGroupDto>>(lstWFRequestTypeGroups);
        }

        /// <summary>
        /// Sends one test mail using the SMTP settings typed into the form, without saving them. A
        /// failed send throws NotExistException carrying the sender's message, and success always
        /// returns 1.
        /// </summary>
        public int TestSendEmailTo(WfRequestTypeEmailTestDto model)
        {
            var settings = new EmailSettings();
            settings.HostName = model.SenderHostName;
            settings.FromAddress = model.SenderFrom;
            settings.Password = model.SenderPassword;
            settings.UserName = model.SenderUserName;
            settings.DisplayName = model.SenderName;
            settings.PortNumber = model.SenderPort;
            settings.EnableSsl = model.IsEnableSSL;

            string message;
            // The WorkByPort465 config value is turned into a bool and passed to the mail sender
            // together with the settings.
            bool WorkByPort465 = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParametersKeys.WorkByPort465)));
            var userSubject = "Test Email Settings For Rquest Type";
            var displayName = "Test Email Settings";
            List<MailAddress> lstTos = new List<MailAddress>();
            // MailAddress throws for an empty or badly formed TestSendEmailTo, before any send is
            // tried.
            lstTos.Add(new MailAddress(model.TestSendEmailTo, ""));

            if (!MessageService.SendMailWithEmbeddedImages(settings, lstTos, null, null, displayName, userSubject, null, WorkByPort465, out message))
            {
                throw new NotExistException(message);
            }

            return 1;
        }

        /// <summary>
        /// Only the IsMobile flag is changed on the stored row; all other fields keep their values.
        /// </summary>
        public async Task<int> UpdateRequestType(WfRequestTypeIdAndIsMobileDto model)
        {
            var requestType = await _unitOfWork.RequestTypeRepo.GetById(model.RequestTypeId);
            requestType.IsMobile = model.IsMobile;
            _unitOfWork.RequestTypeRepo.Edit(requestType);
            return _unitOfWork.Commit();
        }

        public List<WfRequestTypeMonthlyCloseDto> GetRequestTypesByIsAffectOnHR(bool isAffectOnHR = true)
        {
            var lstWfRequestTypes = _unitOfWork.RequestTypeRepo.GetRequestTypesByIsAffectOnHR(isAffectOnHR);
            return _mapper.Map<List<WfRequestTypeMonthlyCloseDto>>(lstWfRequestTypes);
        }

        /// <summary>
        /// The DTOs are mapped to entities and passed as one batch, and the repository decides
        /// which closing-date fields are applied.
        /// </summary>
        public int SaveRequestTypesClosingDate(List<WfRequestTypeMonthlyCloseDto> list)
        {
            _unitOfWork.LogData = LogData;
            var lstWfRequestTypes = _mapper.Map<List<WfRequestType>>(list);
            _unitOfWork.RequestTypeRepo.SaveRequestTypesClosingDate(lstWfRequestTypes);
            return _unitOfWork.Commit();
        }

        public List<WfRequestTypeDto> GetAllRequestTypesForNotifications()
        {
            // Both language names are returned as they are, without being chosen by the current
            // language, together with the fields used to show notification sign counts.
            return _unitOfWork.RequestTypeRepo.GetAllTypeQueryable().Where(x => x.IsUsed).Select(p => new WfRequestTypeDto
            {
                RequestTypeId = p.RequestTypeId,
                RequestTypeName = p.RequestTypeName,
                RequestTypeNameEn = p.RequestTypeNameEn,
                NotifSignCountAction = p.NotifSignCountAction,
                NotifSignCountController = p.NotifSignCountController,
                NotifSignCountArea = p.NotifSignCountArea,
                IsMasterRequest = p.IsMasterRequest,
            }).ToList();
        }

        /// <summary>
        /// Each of the nine report privileges adds one academic report request type id. The query
        /// then keeps only types in the Academic group whose id was added. For example, a list
        /// holding only AcademicRequestReportVice returns at most the AcRequestReportVice type. An
        /// empty privilege list returns an empty result.
        /// </summary>
        public List<WfRequestTypeDto> GetAcademicRequestHaveReportViewPrivilege(List<int> privilegeCodeList)
        {
            var requestTypeIds = new List<int>();
            if (privilegeCodeList.Contains((int)ePrivilageCode.AcademicRequestReportDean))
                requestTypeIds.Add((int)eWFRequestTypeCode.AcRequestReportDean);

            if (privilegeCodeList.Contains((int)ePrivilageCode.AcademicRequestReportVice))
                requestTypeIds.Add((int)eWFRequestTypeCode.AcRequestReportVice);

            if (privilegeCodeList.Contains((int)ePrivilageCode.AcademicRequestReportPresident))
                requestTypeIds.Add((int)eWFRequestTypeCode.AcRequestReportPresident);

            if (privilegeCodeList.Contains((int)ePrivilageCode.AcademicRequestReportBoardOfTrustees))
                requestTypeIds.Add((int)eWFRequestTypeCode.AcRequestReportBoardOfTrustees);

            if (privilegeCodeList.Contains((int)ePrivilageCode.AcademicRequestReportHeadsOfContracts))
                requestTypeIds.Add((int)eWFRequestTypeCode.AcRequestReportHeadsOfContracts);

            if (privilegeCodeList.Contains((int)ePrivilageCode.AcademicRequestReportManagersOfContracts))
                requestTypeIds.Add((int)eWFRequestTypeCode.AcRequestReportManagersOfContracts);

            if (privilegeCodeList.Contains((int)ePrivilageCode.AcademicRequestReportHeadsOfDepartments))
                requestTypeIds.Add((int)eWFRequestTypeCode.AcRequestReportHeadsOfDepartments);

            if (privilegeCodeList.Contains((int)ePrivilageCode.AcademicRequestReportDepartmentRepresentatives))
                requestTypeIds.Add((int)eWFRequestTypeCode.AcRequestReportRepresentativesOfDepartment);

            if (privilegeCodeList.Contains((int)ePrivilageCode.AcademicRequestReportSchoolManagers))
                requestTypeIds.Add((int)eWFRequestTypeCode.AcRequestReportSchoolManagers);

            return _unitOfWork.RequestTypeRepo.GetAllTypeQueryable()
                .Where(p => p.RequestTypeGroupCode == (int)eWFRequsts.Academic &&
                requestTypeIds.Contains(p.RequestTypeId))
                .Select(p => new WfRequestTypeDto
                {
                    RequestTypeId = p.RequestTypeId,
                    RequestTypeName = p.RequestTypeName,
                    RequestTypeNameEn = p.RequestTypeNameEn
                })
                .ToList();
        }


        public int GetRequestTypeRepoPrint(int requestTypeId)
        {
            return _unitOfWork.RequestTypeRepo.GetRequestTypeRepoPrint(requestTypeId);
        }

        public string GetRequestTypeHint(int requestTypeId)
        {
            var entity = _unitOfWork.RequestTypeRepo.GetRequestTypeHint(requestTypeId);

            // Note the direction of this test: Arabic gives Hint, and every other language gives
            // HintEn.
            return ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? entity.Hint : entity.HintEn;
        }

        public List<WfRequestTypeDto> GetAcademicRequestsForConfig(List<int?> requestTypeIdz)
        {
            // Ids are nullable, so a null in requestTypeIdz matches no row.
            return _unitOfWork.RequestTypeRepo.GetAllTypeQueryable()
                .Where(p => requestTypeIdz.Contains(p.RequestTypeId))
                .Select(p => new WfRequestTypeDto
                {
                    RequestTypeId = p.RequestTypeId,
                    RequestTypeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.RequestTypeName : p.RequestTypeNameEn
                })
                .ToList();
        }

        public List<WfRequestTypeDto> GetRequestTypeRelateDisclaimerRequests()
        {
            // The result is limited to two fixed student request types, regular excuse and
            // official mission.
            int[] requestTypeIds = new int[] { (int)eWFRequestTypeCode.StuRegularExcuse, (int)eWFRequestTypeCode.StuOfficialMission };
            return _unitOfWork.RequestTypeRepo.GetAllTypeQueryable().Where(p => requestTypeIds.Contains(p.RequestTypeId))
                .Select(p => new WfRequestTypeDto
                {
                    RequestTypeId = p.RequestTypeId,
                    RequestTypeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.RequestTypeName : p.RequestTypeNameEn
                })
                .ToList();
        }

        /// <summary>
        /// A synthetic entry with id 0 and the general label always comes first, so even an empty
        /// id list returns one item.
        /// </summary>
        public List<WfRequestTypeDto> GetAllRequestsForConfig(List<int?> requestTypeIdz)
        {
            var lstWfRequestTypeDto = new List<WfRequestTypeDto>();
            WfRequestTypeDto objWfRequestTypeDto = new WfRequestTypeDto()
            {
                RequestTypeId = 0,
                RequestTypeName = WorkflowCommonRes.MsgGeneral
            };
            lstWfRequestTypeDto.Add(objWfRequestTypeDto);

            List<WfRequestTypeDto> configuredRequestTypes = _unitOfWork.RequestTypeRepo.GetAllTypeQueryable()
                .Where(p => requestTypeIdz.Contains(p.RequestTypeId))
                .Select(p => new WfRequestTypeDto
                {
                    RequestTypeId = p.RequestTypeId,
                    RequestTypeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.RequestTypeName : p.RequestTypeNameEn
                })
                .ToList();

            lstWfRequestTypeDto.AddRange(configuredRequestTypes);
            return lstWfRequestTypeDto;
        }

        /// <summary>
        /// Loads the smart request types and attaches an icon to each one. It then keeps only the
        /// types whose id is a key in RequestTypesPrivileges with a privilege the current user
        /// holds. For example, a user holding StudentAbsence keeps the StuAbsence type if it is a
        /// smart request, and loses every type whose privilege they lack.
        /// </summary>
        public List<WfRequestTypeListDto> GetSmartRequestTypes()
        {
            var requestTypes = _unitOfWork.RequestTypeRepo.FindBy(p => p.IsSmartRequest).ToList()
                .Select(p => new WfRequestTypeListDto
                {
                    RequestTypeId = p.RequestTypeId,
                    RequestTypeName = p.RequestTypeName,
                    RequestTypeNameEn = p.RequestTypeNameEn,
                    Icon = LookupResources.GetRequestTypeIcon(p.RequestTypeId)
                }).ToList();
            //Return the Requests that HavePrivilage 
            List<int> Privileges = _unitOfWork.WfCommenRepo.GetUserPrivileges(ApplicationContext.ConnectionManager.ActionBy);

            // The privilege map is turned into the list of request type ids this user may access.
            List<int> RequestTypesAllowedAccess =
                RequestTypesPrivileges.Where(p => Privileges.Contains(p.Value)).Select(p => p.Key).ToList();


            return requestTypes.Where(p => RequestTypesAllowedAccess.Contains(p.RequestTypeId)).ToList();



        }
        /// <summary>
        /// Path.GetFileName keeps only the last part of the supplied name. The folder is
        /// BranchWorkFlowFolder, then areaFolderName, then the code padded to seven digits, then
        /// specialFolderName; for example, code 42 becomes "0000042". The bytes overwrite any file
        /// with the same name.
        /// </summary>
        private void SaveByteFile(string fileName, byte[] bytefile, int code, string areaFolderName, string specialFolderName = null)
        {
            fileName = Path.GetFileName(fileName);

            string DestinationFullPath = "";
            DestinationFullPath = Path.Combine(ApplicationContext.AppConfiguration.BranchWorkFlowFolder, areaFolderName, code.ToString("0000000"), specialFolderName);

            if (!Directory.Exists(DestinationFullPath))
            {
                Directory.CreateDirectory(DestinationFullPath);
            }

            File.WriteAllBytes(Path.Combine(DestinationFullPath, fileName), bytefile);

            // Every other file in the folder is deleted afterwards, so the folder ends up holding
            // only the file just written.
            if (Directory.Exists(DestinationFullPath))
            {
                var directory = new DirectoryInfo(DestinationFullPath);
                var filesDelete = directory.GetFiles().Where(file => fileName != file.Name).ToList();
                foreach (var file in filesDelete)
                {
                    file.Delete();
                }
            }


            var newPathArchiveFolder = "";

            // Both folder settings are normalized before they are joined. When both are empty, the
            // path is just the file name, which resolves against the process's current directory.
            var folderMainName = NormalizePath(ApplicationContext.AppConfiguration.TempArchiveFolder);
            var folderSecondName = NormalizePath(ApplicationContext.AppConfiguration.CurrentUserFolderName);
            newPathArchiveFolder = Path.Combine(Path.Combine(folderMainName, folderSecondName), fileName);
            Console.WriteLine(newPathArchiveFolder);
            // The copy with the same name in the current user's temporary archive folder is
            // deleted once the file has been stored.
            if (File.Exists(newPathArchiveFolder))
            {
                File.Delete(newPathArchiveFolder);
            }

        }


        /// <summary>
        /// Forward slashes become backslashes, and backslashes are trimmed from both ends. For
        /// example, "/temp/archive/" becomes "temp\archive". A null or blank path gives an empty
        /// string.
        /// </summary>
        private string NormalizePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return string.Empty;

            // توحيد الفواصل المائلة
            path = path.Replace('/', '\\');

            // إزالة الفواصل الزائدة من الجهتين
            return path.Trim('\\');
        }
    }

}
