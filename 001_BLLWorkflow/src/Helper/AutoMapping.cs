/*
 * Registers, in one AutoMapper profile, every type map the workflow services use to turn entities
 * and DAL models into DTOs and back. All registration happens in the constructor, when AutoMapper
 * loads the profile. Each CreateMap adds one direction, and ReverseMap adds the opposite one using
 * the same name matching. A pair declared without ReverseMap can only be mapped one way, and
 * asking for the other direction fails at run time with a missing type map error. Members match by
 * name; where names differ or a value sits on a navigation, ForMember, IncludeMembers or Ignore
 * say where the value comes from.
 */
using AutoMapper;
using Models.Workflow;
using DAL.Workflow.Entities.Academic;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// The maps between entities, DAL models and DTOs that the services call.
    /// </summary>
    public class AutoMapping : Profile
    {
        public AutoMapping()
        {
            // Maps: one line per pair the services map, grouped by area.

            // General
            CreateMap<DAL.Workflow.Entities.WfUserTrackNotification, Models.Workflow.UserTrackNotificationDto>().ReverseMap();
            CreateMap<DAL.Workflow.UserType, Models.Workflow.UserTypeDto>().ReverseMap();
            // Read-only maps: the disclaimer condition and EmployeeInfo are only turned into DTOs,
            // so mapping their DTOs back fails.
            CreateMap<DAL.Workflow.Entities.UserTypeDisclaimerCondition, Models.Workflow.UserTypeDisclaimerConditionDto>();
            CreateMap<DAL.Workflow.Models.EmployeeInfo, EmployeeInfoOutPutDto>();

            // Academic
            CreateMap<Academic_ActivityType, AcademicActivityTypeDto>().ReverseMap();
            // The Academic lookup entities all map both ways with plain name matching. A renamed
            // property on either side stops being copied by name unless a ForMember is added.
            CreateMap<Academic_AgencyNature, AcademicAgencyNatureDto>().ReverseMap();
            CreateMap<Academic_AgencyType, AcademicAgencyTypeDto>().ReverseMap();
            CreateMap<Academic_AuthorOrder, AcademicAuthorOrderDto>().ReverseMap();
            CreateMap<Academic_AwardType, AcademicAwardTypeDto>().ReverseMap();
            CreateMap<Academic_BeneficiaryType, AcademicBeneficiaryTypeDto>().ReverseMap();
            CreateMap<Academic_CoExtraCurricularLocation, AcademicCoExtraCurricularLocationDto>().ReverseMap();
            CreateMap<Academic_Semester, AcademicSemesterDto>().ReverseMap();
            CreateMap<Academic_SponserRole, AcademicSponserRoleDto>().ReverseMap();
            CreateMap<Academic_SubmissionStatus, AcademicSubmissionStatusDto>().ReverseMap();
            CreateMap<Academic_ThesisType, AcademicThesisTypeDto>().ReverseMap();
            CreateMap<Academic_Award, AcademicAwardDto>().ReverseMap();
            CreateMap<Academic_CoExtraCurricularActivity, AcademicCoExtraCurricularActivityDto>().ReverseMap();
            CreateMap<Academic_Sponser, AcademicSponserDto>().ReverseMap();
            CreateMap<Academic_StructInstCapBuildExpansion, AcademicStructInstCapBuildExpansionDto>().ReverseMap();
            // The search DTO is flattened into RequestSearchModel. IncludeMembers lets destination
            // members missing on the DTO be taken from its PagingRequest, and SrchEmployeeCode is
            // read from SrchEmployeeId because the names differ. For example, SrchEmployeeId 15
            // arrives as SrchEmployeeCode 15, next to the page fields of PagingRequest.
            // NewEmployeesRequestSignatureService.GetRequestByUser relies on this map.
            CreateMap<RequestSearchDto, DAL.Workflow.Models.RequestSearchModel>().IncludeMembers(s => s.PagingRequest).ForMember(d => d.SrchEmployeeCode, o => o.MapFrom(s => s.SrchEmployeeId));
            // IncludeMembers needs this map from PagingRequest to the model. MemberList.None keeps
            // configuration validation from requiring every model member here, since most of them
            // come from the search DTO.
            CreateMap<DALTATO.ExtensionMethods.Paging.PagingRequest, DAL.Workflow.Models.RequestSearchModel>(MemberList.None);
            // WfMasterRequest and its DTO map both ways; the client master request further down
            // also maps into this DTO.
            CreateMap<DAL.Workflow.Entities.WfMasterRequest, WfMasterRequestDto>().ReverseMap();
            // An open generic map: any PagingResult<A> can be mapped to PagingResult<B> whenever a
            // map from A to B exists, so paged results need no per-type registration.
            CreateMap(typeof(DALTATO.ExtensionMethods.Paging.PagingResult<>), typeof(DALTATO.ExtensionMethods.Paging.PagingResult<>));

            // Master requests
            CreateMap<DAL.Workflow.Entities.WfMasterRequestsSignature, WfMasterRequestsSignatureDto>().ReverseMap();
            // The condition entity has two one-way targets: this DTO and NewJobRequestConditionDto
            // in the recruit group.
            CreateMap<DAL.Workflow.Entities.WfMasterRequestsCondition, MasterRequestsConditionDto>();
            CreateMap<DAL.Workflow.Entities.WfRequestType, WfRequestTypeDto>();
            CreateMap<DAL.Workflow.Entities.WfEmailTemplate, EmailTemplateDto>();
            CreateMap<DAL.Workflow.Entities.MobileNotificationTemplate, MobileNotificationTemplateDto>();
            // The detail entities of master requests map both ways with their output DTOs.
            CreateMap<DAL.Workflow.Entities.AdministrativeRequests.VehiclesRequest, Models.Workflow.AdministrativeRequests.Dto.WfVehiclesRequestOutPutDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.AdministrativeRequests.TransferRequest, Models.Workflow.AdministrativeRequests.Dto.WfTransferRequestOutPutDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.AdministrativeRequests.EmployeeDelegationRequest, Models.Workflow.AdministrativeRequests.Dto.EmployeeDelegationRequestDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.AdministrativeRequests.SocialCareRequest, Models.Workflow.FinancialRequests.Dto.WfSocialCareRequestOutPutDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.RecruitRequests.RenewContractRequest, Models.Workflow.RecruitRequests.Dto.WfRenewContractRequestOutPutDto>().ReverseMap();
            // Used entity-to-DTO by NewJobRequestAppService.GetById and GetDetailsForNewJobFront,
            // which map the master row's NewJobRequestNavigations.
            CreateMap<DAL.Workflow.Entities.RecruitRequests.NewJobRequest, Models.Workflow.RecruitRequests.Dto.WfNewJobRequestOutPutDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.RecruitRequests.HousingEmployeeRequest, Models.Workflow.RecruitRequests.Dto.WfHousingEmployeeRequestOutPutDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.RecruitRequests.WfManpowerBudgetRequest, Models.Workflow.RecruitRequests.Dto.WfManpowerBudgetRequestOutPutDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.FingerAreaEmployeeRequest, Models.Workflow.AttendanceRequests.Dto.FingerAreaEmployeeRequestOutPutDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.TimeSheetRequestDetail, Models.Workflow.FinancialRequests.Dto.WfTimeSheetRequestDetailOutPutDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.FinancialRequests.MonthlyEffectsRequest, Models.Workflow.FinancialRequests.Dto.WfMonthlyEffectsRequestOutPutDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.FinancialRequests.BonusesRequest, Models.Workflow.FinancialRequests.Dto.WfBonusesRequestOutPutDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.FinancialRequests.FinancialPaymentHrRequest, Models.Workflow.FinancialRequests.Dto.WfFinancialPaymentHrRequestOutPutDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.HealthCertificateRequest, WfHealthCertificateRequestOutPutDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.Helpdesk.HelpdeskRequest, Models.Workflow.Helpdesk.WfHelpdeskRequestOutPutDto>().ReverseMap();

            // Administrative
            CreateMap<RequestTrackerSearchDto, DAL.Workflow.Models.RequestTrackerSearchModel>();
            // Signature entities of the administrative requests map both ways; their parent
            // requests map only from entity to DTO.
            CreateMap<DAL.Workflow.Entities.AdministrativeRequests.OverTimeRequestSignature, Models.Workflow.AdministrativeRequests.Dto.OverTimeRequestSignatureDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.AdministrativeRequests.OverTimeRequest, Models.Workflow.AdministrativeRequests.Dto.OverTimeRequestDto>();
            CreateMap<DAL.Workflow.Entities.WfTrack, WfTrackDto>();
            CreateMap<DAL.Workflow.Entities.AdministrativeRequests.PenaltyRequestSignature, Models.Workflow.AdministrativeRequests.Dto.PenaltyRequestSignatureDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.AdministrativeRequests.PenaltyRequest, Models.Workflow.AdministrativeRequests.Dto.PenaltyRequestDto>();
            CreateMap<DAL.Workflow.Entities.AdministrativeRequests.ResignationRequestSignature, Models.Workflow.AdministrativeRequests.Dto.ResignationRequestSignatureDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.AdministrativeRequests.ResignationRequest, Models.Workflow.AdministrativeRequests.Dto.ResignationRequestDto>();
            // Inbound only: a signature file DTO becomes an entity, never the reverse.
            CreateMap<RequestSignaturesFileDto, DAL.Workflow.Entities.RequestSignaturesFile>();

            // Attendance
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.WF_ChangeDayoffRequest, Models.Workflow.AttendanceRequests.Dto.ChangeDayoffRequestDto>();
            // Two sources feed ChangeDayoffRequestSignatureDto: this map from the request itself
            // and the next one from its signature. Each matches members by name on its own source
            // type.
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.WF_ChangeDayoffRequest, Models.Workflow.AttendanceRequests.Dto.ChangeDayoffRequestSignatureDto>();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.WF_ChangeDayoffRequestSignature, Models.Workflow.AttendanceRequests.Dto.ChangeDayoffRequestSignatureDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.FingerPrintRequest, Models.Workflow.AttendanceRequests.Dto.FingerPrintRequestDto>();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.FingerPrintRequestSignature, Models.Workflow.AttendanceRequests.Dto.FingerPrintRequestSignatureDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.PermissionRequest, Models.Workflow.AttendanceRequests.Dto.PermissionRequestDto>();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.PermissionRequestSignature, Models.Workflow.AttendanceRequests.Dto.PermissionRequestSignatureDto>().ReverseMap();
            // Log models are read into FingerAreaLogInProjectDto here. A separate map further down
            // writes them back from that DTO, instead of a ReverseMap.
            CreateMap<DAL.Workflow.Models.FingerAreaLogsModel, FingerAreaLogInProjectDto>();
            // A map from a type to itself, so Map produces a member-by-member copy of a
            // FingerAreaLogsModel.
            CreateMap<DAL.Workflow.Models.FingerAreaLogsModel, DAL.Workflow.Models.FingerAreaLogsModel>();
            CreateMap<DAL.Workflow.Entities.General.BlockedPassword, Models.Workflow.General.BlockedPasswordsDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.General.CategoryTask, Models.Workflow.General.CategoryTaskDto>().ReverseMap();
            // KeepingType is read out as KeepingTypeOutDto but written from KeepingTypeDto, so
            // input and output use different shapes. DocumentsType below follows the same split.
            CreateMap<DAL.Workflow.Entities.BasicData.KeepingType, KeepingTypeOutDto>();
            CreateMap<KeepingTypeDto, DAL.Workflow.Entities.BasicData.KeepingType>();
            CreateMap<DAL.Workflow.Entities.BasicData.BonusType, Models.Workflow.BasicData.Dto.BonusTypeDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.BasicData.BonusTypePenalty, Models.Workflow.BasicData.Dto.BonusTypePenaltyDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.BasicData.DocumentsType, Models.Workflow.BasicData.Dto.DocumentsTypesGridDto>();
            CreateMap<Models.Workflow.BasicData.Dto.DocumentsTypesDto, DAL.Workflow.Entities.BasicData.DocumentsType>();
            CreateMap<DAL.Workflow.Entities.BasicData.Contract, ContractDto>().ReverseMap();
            CreateMap<Models.Workflow.BasicData.Dto.ProjectContractDto, DAL.Workflow.Entities.BasicData.ProjectContract>();
            CreateMap<DAL.Workflow.Entities.General.CircularsDecisionType, Models.Workflow.General.CircularsDecisionTypeDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.General.EmployeeRuleFilter, Models.Workflow.General.EmployeeRuleFilterDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.General.EmployeeRuleFilterDetail, Models.Workflow.General.EmployeeRuleFilterDetailDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.ClientCountry, Models.Workflow.General.ClientCountryDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.General.CountryConfigration, Models.Workflow.General.CountryConfigrationDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.General.CountryConfigrationDetail, Models.Workflow.General.CountryConfigrationCustomDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.General.Task, Models.Workflow.General.TaskDto>().ReverseMap();
            // Vacation plans are only written from the DTO into the entity.
            CreateMap<Models.Workflow.General.VacationPlanDto, DAL.Workflow.Entities.General.WfVacationPlan>();
            CreateMap<DAL.Workflow.Entities.Basis, Models.Workflow.BasicData.Dto.BasisConfigurationDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.RecruitRequests.NewHireOnboardingChecklist, Models.Workflow.BasicData.Dto.NewHireOnboardingChecksDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.General.FingerAreaRegion, DAL.Workflow.Models.FingerAreaRegionModel>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.General.FingerAreaUnit, DAL.Workflow.Models.FingerAreaUnitModel>().ReverseMap();
            // FingerAreaPoints is ignored, so it is left at the model's default after mapping.
            CreateMap<DAL.Workflow.Entities.General.FingerArea, DAL.Workflow.Models.FingerAreaModel>().ForMember(d => d.FingerAreaPoints, o => o.Ignore());
            CreateMap<DAL.Workflow.Models.FingerAreaUnitModel, FingerAreaUnitDto>();
            CreateMap<DAL.Workflow.Models.FingerAreaProjectModel, Models.Workflow.General.FingerAreaProjectsDto>();
            CreateMap<DAL.Workflow.Entities.General.FingerAreaProject, Models.Workflow.General.FingerAreaProjectsDto>();
            // Declared as two one-way maps that each ignore FingerAreaUnits, so a project's unit
            // collection is never copied by mapping in either direction.
            CreateMap<DAL.Workflow.Entities.General.FingerAreaProject, Models.Workflow.General.FingerAreaProjectFAPDto>().ForMember(d => d.FingerAreaUnits, o => o.Ignore());
            CreateMap<Models.Workflow.General.FingerAreaProjectFAPDto, DAL.Workflow.Entities.General.FingerAreaProject>().ForMember(d => d.FingerAreaUnits, o => o.Ignore());
            CreateMap<FingerAreaCheckPointLogDto, DAL.Workflow.Models.FingerAreaCheckPointLogModel>();
            CreateMap<DAL.Workflow.Models.EmployeeFingerAreaPointgModel, EmployeeFingerAreaPointDto>();
            CreateMap<FingerAreaLogInProjectDto, DAL.Workflow.Models.FingerAreaLogsModel>();
            CreateMap<DAL.Workflow.Models.FingerAreaLogUnitsModel, FingerAreaLogUnitsDto>().ReverseMap();
            CreateMap<DAL.Workflow.Models.FingerAreaLogTasksModel, FingerAreaLogTasksDto>().ReverseMap();
            CreateMap<DAL.Workflow.Models.FingerAreaLogsReturnLogInModel, FingerAreaLogsReturnLogInDto>();
            CreateMap<DAL.Workflow.Models.FingerPrintInProjectModel, FingerPrintInProjectDto>().ReverseMap();
            CreateMap<FingerPrintOutProjectDto, DAL.Workflow.Models.FingerPrintOutProjectModel>();
            CreateMap<Models.Workflow.General.CircularsDecisionDto, DAL.Workflow.Entities.General.CircularsDecision>();

            // Financial
            CreateMap<DAL.Workflow.Entities.FinancialRequests.LoanRequest, Models.Workflow.FinancialRequests.Dto.LoanRequestDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.FinancialRequests.LoanRequestSplitDetail, Models.Workflow.FinancialRequests.Dto.LoanRequestSplitDetailDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.FinancialRequests.LoanRequestSignature, Models.Workflow.FinancialRequests.Dto.LoanRequestSignatureDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.FinancialRequests.PromotionRequest, Models.Workflow.FinancialRequests.Dto.PromotionRequestDto>();
            CreateMap<DAL.Workflow.Entities.FinancialRequests.PromotionRequestSignature, Models.Workflow.FinancialRequests.Dto.PromotionRequestSignatureDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.RecruitRequests.WF_CasualRequest, Models.Workflow.RecruitRequests.Dto.CasualRequestDto>();
            CreateMap<DAL.Workflow.Entities.RecruitRequests.WF_CasualRequestSignature, Models.Workflow.RecruitRequests.Dto.CasualRequestSignatureDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.RecruitRequests.WF_NewHireRequest, Models.Workflow.RecruitRequests.Dto.NewHireRequestDto>();
            CreateMap<DAL.Workflow.Entities.RecruitRequests.WF_NewHireRequestSignature, Models.Workflow.RecruitRequests.Dto.NewHireRequestSignatureDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.WfRequestStatus, WfRequestStatusDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.SecurityUser, SecurityUserDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.Employee, EmployeeDto>().ReverseMap();
            // WfRequestType is written from WfRequestTypeDto and from WfRequestsSettingsGridDto,
            // and read into three other DTO shapes. Only the monthly-close DTO maps both ways.
            CreateMap<WfRequestTypeDto, DAL.Workflow.Entities.WfRequestType>();
            CreateMap<DAL.Workflow.Entities.WfRequestType, WfRequestTypeOutDto>();
            CreateMap<DAL.Workflow.Entities.WfRequestType, WfRequestTypeListDto>();
            CreateMap<DAL.Workflow.Entities.WfRequestType, WfRequestTypeMonthlyCloseDto>().ReverseMap();
            CreateMap<WfRequestsSettingsGridDto, DAL.Workflow.Entities.WfRequestType>();
            CreateMap<DAL.Workflow.Entities.WFRequestTypeSubContractGroup, WFRequestTypeSubContractGroupDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.WFSendEmailSetup, WFSendEmailSetupDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.SubContractGroup, SubContractGroupDto>();
            CreateMap<DAL.Workflow.Entities.WFRequestTypeGroup, WFRequestTypeGroupDto>();

            // Purchases and inventory requests
            CreateMap<DAL.Workflow.Entities.PurchasesRequests.PurchasesRequest, Models.Workflow.PurchasesRequests.Dto.PurchasesRequestDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.PurchasesRequests.PurchasesRequestDetail, Models.Workflow.PurchasesRequests.Dto.PurchasesRequestDetailDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.PurchasesRequests.ConslidatedPurchasesRequest, Models.Workflow.PurchasesRequests.Dto.ConslidatedPurchasesRequestDto>().ReverseMap();
            CreateMap<Models.Workflow.PurchasesRequests.Dto.WfPurchasesRequestSaveDto, DAL.Workflow.Entities.WfMasterRequest>();
            // ConslidatedPurchasesRequestNavigations is ignored, so saving a consolidated request
            // never writes that navigation from the DTO.
            CreateMap<Models.Workflow.PurchasesRequests.Dto.WfConslidatedPurchasesRequestSaveDto, DAL.Workflow.Entities.WfMasterRequest>().ForMember(d => d.ConslidatedPurchasesRequestNavigations, o => o.Ignore());
            // Grid rows read StoreCode, Subject and ConslidatedPurchasesRequestCode from the
            // master's PurchasesRequestNavigations detail. Name-based flattening alone would look
            // for them only under prefixed names such as PurchasesRequestNavigationsStoreCode.
            CreateMap<DAL.Workflow.Entities.WfMasterRequest, Models.Workflow.PurchasesRequests.Dto.PurchasesRequestOutPutGridDto>().ForMember(d => d.StoreCode, o => o.MapFrom(s => s.PurchasesRequestNavigations.StoreCode)).ForMember(d => d.Subject, o => o.MapFrom(s => s.PurchasesRequestNavigations.Subject)).ForMember(d => d.ConslidatedPurchasesRequestCode, o => o.MapFrom(s => s.PurchasesRequestNavigations.ConslidatedPurchasesRequestCode));
            CreateMap<DAL.Workflow.Entities.WfMasterRequest, Models.Workflow.PurchasesRequests.Dto.ConslidatedPurchasesRequestOutPutGridDto>().ForMember(d => d.Subject, o => o.MapFrom(s => s.ConslidatedPurchasesRequestNavigations.Subject)).ForMember(d => d.HasPurchasesOrder, o => o.MapFrom(s => s.ConslidatedPurchasesRequestNavigations.HasPurchasesOrder));
            CreateMap<DAL.Workflow.Entities.Inventory.StoreTransactionRequest, Models.Workflow.InventoryRequests.Dto.StoreTransactionRequestDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.Inventory.StoreTransactionRequestsDetail, Models.Workflow.InventoryRequests.Dto.StoreTransactionRequestsDetailsDto>().ReverseMap();
            CreateMap<Models.Workflow.InventoryRequests.Dto.WfStoreTransactionRequestSaveDto, DAL.Workflow.Entities.WfMasterRequest>();

            // Recruit requests
            CreateMap<DAL.Workflow.Entities.RecruitRequests.AssignmentRequest, Models.Workflow.RecruitRequests.Dto.WfAssignmentRequestOutPutDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.RecruitRequests.HireCandidateRequest, Models.Workflow.RecruitRequests.Dto.WfHireCandidateRequestOutPutDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.RecruitRequests.JobOfferRequest, Models.Workflow.RecruitRequests.Dto.JobOfferRequestDto>().ReverseMap();
            // Read by RehireEmployeeRequestAppService.GetById, which maps the master's
            // WF_RehireEmployeeRequestNavigation detail.
            CreateMap<DAL.Workflow.Entities.RecruitRequests.RehireEmployeeRequest, Models.Workflow.RecruitRequests.Dto.WfRehireEmployeeRequestOutPutDto>().ReverseMap();
            CreateMap<Models.Workflow.RecruitRequests.Dto.WfAssignmentRequestSaveDto, DAL.Workflow.Entities.WfMasterRequest>();
            CreateMap<Models.Workflow.RecruitRequests.Dto.WfManpowerBudgetRequestSaveDto, DAL.Workflow.Entities.WfMasterRequest>();
            // Save DTOs map only into WfMasterRequest. NewJobRequestAppService.SaveNewJobRequest
            // and RehireEmployeeRequestAppService.SaveRehireEmployeeRequest hand such DTOs to the
            // base Save.
            CreateMap<Models.Workflow.RecruitRequests.Dto.WfNewJobRequestSaveDto, DAL.Workflow.Entities.WfMasterRequest>();
            CreateMap<Models.Workflow.RecruitRequests.Dto.WfRehireEmployeeRequestSaveDto, DAL.Workflow.Entities.WfMasterRequest>();
            // Grid rows take master fields directly and, through IncludeMembers, any remaining
            // members from the NewJobRequestNavigations detail; NewJobRequestAppService.GetAll
            // asks Search for this DTO. Each IncludeMembers map needs the detail-to-grid map that
            // follows it. That map is declared with MemberList.None so validation does not demand
            // members the master already supplies.
            CreateMap<DAL.Workflow.Entities.WfMasterRequest, Models.Workflow.RecruitRequests.Dto.WfNewJobRequestOutPutGridDto>().IncludeMembers(s => s.NewJobRequestNavigations);
            CreateMap<DAL.Workflow.Entities.RecruitRequests.NewJobRequest, Models.Workflow.RecruitRequests.Dto.WfNewJobRequestOutPutGridDto>(MemberList.None);
            // The same master-plus-detail pattern repeats for the manpower budget, assignment,
            // hire candidate, job offer and rehire grids.
            CreateMap<DAL.Workflow.Entities.WfMasterRequest, Models.Workflow.RecruitRequests.Dto.ManpowerBudgetRequestOutPutGridDto>().IncludeMembers(s => s.WF_ManpowerBudgetRequestNavigations);
            CreateMap<DAL.Workflow.Entities.RecruitRequests.WfManpowerBudgetRequest, Models.Workflow.RecruitRequests.Dto.ManpowerBudgetRequestOutPutGridDto>(MemberList.None);
            CreateMap<DAL.Workflow.Entities.WfMasterRequest, Models.Workflow.RecruitRequests.Dto.AssignmentRequestOutPutGridDto>().IncludeMembers(s => s.AssignmentRequestNavigations);
            CreateMap<DAL.Workflow.Entities.RecruitRequests.AssignmentRequest, Models.Workflow.RecruitRequests.Dto.AssignmentRequestOutPutGridDto>(MemberList.None);
            CreateMap<DAL.Workflow.Entities.WfMasterRequest, Models.Workflow.RecruitRequests.Dto.HireCandidateRequestOutPutGridDto>().IncludeMembers(s => s.WF_HireCandidateRequest);
            CreateMap<DAL.Workflow.Entities.RecruitRequests.HireCandidateRequest, Models.Workflow.RecruitRequests.Dto.HireCandidateRequestOutPutGridDto>(MemberList.None);
            CreateMap<DAL.Workflow.Entities.WfMasterRequest, Models.Workflow.RecruitRequests.Dto.JobOfferRequestOutPutGridDto>().IncludeMembers(s => s.JobOfferRequest);
            CreateMap<DAL.Workflow.Entities.RecruitRequests.JobOfferRequest, Models.Workflow.RecruitRequests.Dto.JobOfferRequestOutPutGridDto>(MemberList.None);
            CreateMap<DAL.Workflow.Entities.WfMasterRequest, Models.Workflow.RecruitRequests.Dto.RehireEmployeeRequestGridDto>().IncludeMembers(s => s.WF_RehireEmployeeRequestNavigation);
            CreateMap<DAL.Workflow.Entities.RecruitRequests.RehireEmployeeRequest, Models.Workflow.RecruitRequests.Dto.RehireEmployeeRequestGridDto>(MemberList.None);
            // Used per element by NewJobRequestAppService.GetConditionRead when it maps the list
            // of master request conditions.
            CreateMap<DAL.Workflow.Entities.WfMasterRequestsCondition, Models.Workflow.RecruitRequests.Dto.NewJobRequestConditionDto>();
            CreateMap<DAL.Workflow.Models.SectionPositionModel, Models.Workflow.RecruitRequests.Dto.BudgetPositionDto>();
            // RehireEmployeeRequestAppService.GetEmployeeInfoForRehireRequest maps the employee
            // row through this.
            CreateMap<DAL.Workflow.Entities.Employee, Models.Workflow.RecruitRequests.Dto.EmployeeRehireRequestDto>();
            CreateMap<DAL.Workflow.Entities.RecruitRequests.WF_CasualRequest, Models.Workflow.RecruitRequests.Dto.CasualRequestGridDto>();

            // Client and branch requests, request details
            CreateMap<DAL.Workflow.Entities.WfClientMasterRequest, Models.Workflow.ClientRequests.WfClientMasterRequestDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.WfClientMasterRequestsSignature, Models.Workflow.ClientRequests.WfClientMasterRequestsSignatureDto>().ReverseMap();
            // Client master requests fill the shared WfMasterRequestDto. RequestTypeCode is taken
            // from RequestTypeId because the names differ, and MasterRequestCode is named
            // explicitly even though it matches.
            CreateMap<DAL.Workflow.Entities.WfClientMasterRequest, WfMasterRequestDto>().ForMember(d => d.RequestTypeCode, o => o.MapFrom(s => s.RequestTypeId)).ForMember(d => d.MasterRequestCode, o => o.MapFrom(s => s.MasterRequestCode));
            CreateMap<DAL.Workflow.Entities.WfBranchMasterRequestsSignature, WfMasterRequestsSignatureDto>();
            // Three values come from the signature's master request navigation. Without these
            // ForMember lines, name matching would look only for prefixed names such as
            // MasterRequestCodeNavigationRequestTypeCode.
            CreateMap<DAL.Workflow.Entities.WfMasterRequestsSignature, ChangeRequestsSignaturesDto>().ForMember(d => d.RequestTypeCode, o => o.MapFrom(s => s.MasterRequestCodeNavigation.RequestTypeCode)).ForMember(d => d.EmployeeCode, o => o.MapFrom(s => s.MasterRequestCodeNavigation.EmployeeCode)).ForMember(d => d.RequestDate, o => o.MapFrom(s => s.MasterRequestCodeNavigation.RequestDate));
            CreateMap<DAL.Workflow.Entities.WfMasterRequest, Models.Workflow.Helpdesk.HelpdeskRequestGridDto>();
            CreateMap<DAL.Workflow.Entities.WfMasterRequest, TrainingCourseRequestGridDto>();
            CreateMap<DAL.Workflow.Entities.WfMasterRequest, Models.Workflow.BasicData.Dto.HealthCertificateRequestGridDto>();
            CreateMap<DAL.Workflow.Entities.WfMasterRequest, Models.Workflow.FinancialRequests.Dto.TimeSheetRequestDetailOutPutGridDto>();
            CreateMap<DAL.Workflow.Entities.WfMasterRequest, Models.Workflow.FinancialRequests.Dto.SocialCareRequestOutPutGridDto>();
            // Training course requests map both ways. The save DTOs for health certificate and
            // social care map only into WfMasterRequest.
            CreateMap<DAL.Workflow.Entities.TrainingCourseRequest, WfTrainingCourseRequestOutPutDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.Course, CourseListDto>();
            CreateMap<Models.Workflow.BasicData.Dto.WfHealthCertificateRequestSaveDto, DAL.Workflow.Entities.WfMasterRequest>();
            CreateMap<Models.Workflow.FinancialRequests.Dto.WfSocialCareRequestSaveDto, DAL.Workflow.Entities.WfMasterRequest>();
            CreateMap<DAL.Workflow.Entities.Employee, Models.Workflow.BasicData.Dto.EmployeeLookupDto>();
            // Both Employee and HealthCard map to HealthCardEmployeesDto, and each fills the
            // members that match its own names.
            CreateMap<DAL.Workflow.Entities.Employee, Models.Workflow.BasicData.Dto.HealthCardEmployeesDto>();
            CreateMap<DAL.Workflow.Entities.HealthCard, Models.Workflow.BasicData.Dto.HealthCardEmployeesDto>();
            CreateMap<DAL.Workflow.Entities.Position, Models.Workflow.BasicData.Dto.PositionDto>();

            // Common request functions (signature lists)
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.CombinedVacationRequestSignature, Models.Workflow.AttendanceRequests.Dto.CombinedVacationRequestSignatureDto>();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.WF_ChangeDayoffRequestSignature, Models.Workflow.AttendanceRequests.Dto.ChangeDayoffRequestSignatureWithNavigationDto>();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.CompensationRequestForADayOfRestSignature, Models.Workflow.AttendanceRequests.Dto.CompensationRequestForADayOfRestSignatureDto>();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.CompensationRequestFinalDayRestSignature, Models.Workflow.AttendanceRequests.Dto.CompensationRequestFinalDayRestSignatureDto>();
            CreateMap<DAL.Workflow.Entities.AdministrativeRequests.WF_AirTicketRequestSignature, Models.Workflow.AdministrativeRequests.Dto.AirTicketRequestSignatureDto>();
            CreateMap<DAL.Workflow.Entities.AdministrativeRequests.OverTimeRequestFinalSignature, Models.Workflow.AdministrativeRequests.Dto.OverTimeRequestFinalSignatureDto>();
            // Both directions are in use. SaveSignature maps the DTO into the entity it stores,
            // while GetSignatureById and AutoApprovedSignature map stored entities back to DTOs,
            // so dropping ReverseMap breaks saving.
            CreateMap<DAL.Workflow.Entities.RecruitRequests.NewEmployeesRequestSignature, Models.Workflow.RecruitRequests.Dto.NewEmployeesRequestSignatureDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.RecruitRequests.NewEmployeesRequest, Models.Workflow.RecruitRequests.Dto.NewEmployeesRequestDto>();
            CreateMap<DAL.Workflow.Entities.RecruitRequests.NewEmployeesRequestEmploymentStatusHistory, Models.Workflow.RecruitRequests.Dto.NewEmployeesRequestEmploymentStatusHistoryDto>();
            CreateMap<DAL.Workflow.Entities.RecruitRequests.NewEmployeesRequestEmploymentStatusHistory, Models.Workflow.RecruitRequests.Dto.NewEmployeesRequestStatusDto>();
            // Disclaimer signatures map one way, from entity to DTO.
            CreateMap<DAL.Workflow.Entities.AdministrativeRequests.DisclaimerRequestSignature, Models.Workflow.AdministrativeRequests.Dto.DisclaimerSignatureDto>();
        }
    }
}
