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
            CreateMap<DAL.Workflow.Entities.UserTypeDisclaimerCondition, Models.Workflow.UserTypeDisclaimerConditionDto>();

            // Academic
            CreateMap<Academic_ActivityType, AcademicActivityTypeDto>().ReverseMap();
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
            CreateMap<RequestSearchDto, DAL.Workflow.Models.RequestSearchModel>().IncludeMembers(s => s.PagingRequest).ForMember(d => d.SrchEmployeeCode, o => o.MapFrom(s => s.SrchEmployeeId));
            CreateMap<DALTATO.ExtensionMethods.Paging.PagingRequest, DAL.Workflow.Models.RequestSearchModel>(MemberList.None);
            CreateMap<DAL.Workflow.Entities.WfMasterRequest, WfMasterRequestDto>().ReverseMap();
            CreateMap(typeof(DALTATO.ExtensionMethods.Paging.PagingResult<>), typeof(DALTATO.ExtensionMethods.Paging.PagingResult<>));

            // Master requests
            CreateMap<DAL.Workflow.Entities.WfMasterRequestsSignature, WfMasterRequestsSignatureDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.WfMasterRequestsCondition, MasterRequestsConditionDto>();
            CreateMap<DAL.Workflow.Entities.WfRequestType, WfRequestTypeDto>();

            // Administrative
            CreateMap<RequestTrackerSearchDto, DAL.Workflow.Models.RequestTrackerSearchModel>();
            CreateMap<DAL.Workflow.Entities.AdministrativeRequests.OverTimeRequestSignature, Models.Workflow.AdministrativeRequests.Dto.OverTimeRequestSignatureDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.AdministrativeRequests.OverTimeRequest, Models.Workflow.AdministrativeRequests.Dto.OverTimeRequestDto>();
            CreateMap<DAL.Workflow.Entities.WfTrack, WfTrackDto>();

            // Attendance
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.WF_ChangeDayoffRequest, Models.Workflow.AttendanceRequests.Dto.ChangeDayoffRequestDto>();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.WF_ChangeDayoffRequest, Models.Workflow.AttendanceRequests.Dto.ChangeDayoffRequestSignatureDto>();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.WF_ChangeDayoffRequestSignature, Models.Workflow.AttendanceRequests.Dto.ChangeDayoffRequestSignatureDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.FingerPrintRequest, Models.Workflow.AttendanceRequests.Dto.FingerPrintRequestDto>();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.FingerPrintRequestSignature, Models.Workflow.AttendanceRequests.Dto.FingerPrintRequestSignatureDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.PermissionRequest, Models.Workflow.AttendanceRequests.Dto.PermissionRequestDto>();
            CreateMap<DAL.Workflow.Entities.AttendanceRequests.PermissionRequestSignature, Models.Workflow.AttendanceRequests.Dto.PermissionRequestSignatureDto>().ReverseMap();
            CreateMap<DAL.Workflow.Models.FingerAreaLogsModel, FingerAreaLogInProjectDto>();
            CreateMap<DAL.Workflow.Models.FingerAreaLogsModel, DAL.Workflow.Models.FingerAreaLogsModel>();
            CreateMap<DAL.Workflow.Entities.General.BlockedPassword, Models.Workflow.General.BlockedPasswordsDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.General.CategoryTask, Models.Workflow.General.CategoryTaskDto>().ReverseMap();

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
            CreateMap<WfRequestTypeDto, DAL.Workflow.Entities.WfRequestType>();
            CreateMap<DAL.Workflow.Entities.WfRequestType, WfRequestTypeOutDto>();
            CreateMap<DAL.Workflow.Entities.WfRequestType, WfRequestTypeListDto>();
            CreateMap<DAL.Workflow.Entities.WfRequestType, WfRequestTypeMonthlyCloseDto>().ReverseMap();
            CreateMap<WfRequestsSettingsGridDto, DAL.Workflow.Entities.WfRequestType>();
            CreateMap<DAL.Workflow.Entities.WFRequestTypeSubContractGroup, WFRequestTypeSubContractGroupDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.WFSendEmailSetup, WFSendEmailSetupDto>().ReverseMap();
            CreateMap<DAL.Workflow.Entities.SubContractGroup, SubContractGroupDto>();
            CreateMap<DAL.Workflow.Entities.WFRequestTypeGroup, WFRequestTypeGroupDto>();
        }
    }
}
