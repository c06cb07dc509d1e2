/*
 * Bundles the workflow repositories over one WorkflowContext and saves everything they staged with
 * a single SaveChanges inside an explicit transaction. Each repository is built on first access
 * and cached, so all share the context's change tracker, and one Commit writes the work of all.
 * When LogData asks for auditing, Commit goes through CommitTransaction, which records the before
 * and after values of every changed row. LogSaveChangesData then writes those records to a
 * separate log database. LogData must be set before Commit, since it chooses the path and fills
 * the audit fields.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.General;
using DAL.Workflow.Entities.Inventory;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.Academic;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using DAL.Workflow.IRepositories.AttendanceRrequests;
using DAL.Workflow.IRepositories.BasicData;
using DAL.Workflow.IRepositories.ClientRequests;
using DAL.Workflow.IRepositories.FinancialRequests;
using DAL.Workflow.IRepositories.General;
using DAL.Workflow.IRepositories.InventoryRequests;
using DAL.Workflow.IRepositories.PurchasesRequests;
using DAL.Workflow.IRepositories.RecruitRequests;
using DAL.Workflow.IRepositories.SecurityAuth;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Repositories.Academic;
using DAL.Workflow.Repositories.AdministrativeRequests;
using DAL.Workflow.Repositories.AttendanceRequests;
using DAL.Workflow.Repositories.BasicData;
using DAL.Workflow.Repositories.ClientRequests;
using DAL.Workflow.Repositories.FinancialRequests;
using DAL.Workflow.Repositories.General;
using DAL.Workflow.Repositories.InventoryRequests;
using DAL.Workflow.Repositories.PurchasesRequests;
using DAL.Workflow.Repositories.RecruitRequests;
using DAL.Workflow.Repositories;
using Dapper;
using Logging;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text.Json;
using System;

namespace DAL.Workflow
{
    /// <summary>
    /// Saves the changes of all repositories over one WorkflowContext in a single transaction; each
    /// repository is created on first use.
    /// </summary>
    public class UnitOfWork : IUnitOfWork
    {
        /// <summary>
        /// The single context every repository below receives. Dispose disposes it and clears the
        /// field.
        /// </summary>
        private WorkflowContext _context;

        /// <summary>
        /// The context is used as given. Every repository later created through the properties
        /// reuses this same instance.
        /// </summary>
        public UnitOfWork(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// When null, or when IsAuditingEnabled is false, Commit saves without auditing. When
        /// auditing is on, its ActionBy, MenuCode, IPAddress and WinUserName are copied into each
        /// audit entry.
        /// </summary>
        public LogData LogData { get; set; }

        #region Repositories

        /// <summary>
        /// Backing fields for the lazily built repositories. Each stays null until its property is
        /// first read, and is then kept for the life of the unit of work.
        /// </summary>
        private IHelpdeskRequestRepo _helpdeskRequestRepo;
        private IAcademicAgencyNatureRepo<Academic_AgencyNature> _academicAgencyNatureRepo;
        private IAcademicAgencyTypeRepo<Academic_AgencyType> _academicAgencyTypeRepo;
        private IAcademicAwardTypeRepo<Academic_AwardType> _academicAwardTypeRepo;
        private IAcademicBeneficiaryTypeRepo<Academic_BeneficiaryType> _academicBeneficiaryTypeRepo;
        private IAcademicCoExtraCurricularLocationRepo<Academic_CoExtraCurricularLocation> _academicCoExtraCurricularLocationRepo;
        private IAcademicCommitteeAuthorizationRepo<Academic_CommitteeAuthorization> _academicCommitteeAuthorizationRepo;
        private IAcademicCommitteeCategoryRepo<Academic_CommitteeCategory> _academicCommitteeCategoryRepo;
        private IAcademicCommitteeLevelRepo<Academic_CommitteeLevel> _academicCommitteeLevelRepo;
        private IAcademicCommitteeRoleRepo<Academic_CommitteeRole> _academicCommitteeRoleRepo;
        private IAcademicCommitteeTypeRepo<Academic_CommitteeType> _academicCommitteeTypeRepo;
        private IAcademicCourseLevelRepo<Academic_CourseLevel> _academicCourseLevelRepo;
        private IAcademicCurricularActivityCategoryRepo<Academic_CurricularActivityCategory> _academicCurricularActivityCategoryRepo;
        private IAcademicCurricularActivityTypeRepo<Academic_CurricularActivityType> _academicCurricularActivityTypeRepo;
        private IAcademicFundStatusRepo<Academic_FundStatus> _academicFundStatusRepo;
        private IAcademicInstituteRepo<Academic_Institute> _academicInstituteRepo;
        private IAcademicLogisticRepo<Academic_Logistic> _academicLogisticRepo;
        private IAcademicNURoleRepo<Academic_NURole> _academicNURoleRepo;
        private IAcademicOnCampusLocationRepo<Academic_OnCampusLocation> _academicOnCampusLocationRepo;
        private IAcademicOutcomeTypeRepo<Academic_OutComeType> _academicOutcomeTypeRepo;
        private IAcademicPartnerRepo<Academic_Partener> _academicPartnerRepo;
        private IAcademicPGSupervisionStatusRepo<Academic_PgsupervisionStatus> _academicPGSupervisionStatusRepo;
        private IAcademicProfDevCommunityServiceStatusRepo<Academic_ProfDevCommunityServiceStatus> _academicProfDevCommunityServiceStatusRepo;
        private IAcademicProfDevCommunityServiceTypeRepo<Academic_ProfDevCommunityServiceType> _academicProfDevCommunityServiceTypeRepo;
        private IAcademicProjectTypeRepo<Academic_ProjectType> _academicProjectTypeRepo;
        private IAcademicPublicationStatusRepo<Academic_PublicationStatus> _academicPublicationStatusRepo;
        private IAcademicPublicationTypeRepo<Academic_PublicationType> _academicPublicationTypeRepo;
        private IAcademicRecurrenceTypeRepo<Academic_RecurrenceType> _academicRecurrenceTypeRepo;
        private IAcademicResearchProfileTypeRepo<Academic_ResearchProfileType> _academicResearchProfileTypeRepo;
        private IAcademicScientificActivityTypeRepo<Academic_ScientificActivityType> _academicScientificActivityTypeRepo;
        private IAcademicSemesterRepo<Academic_Semester> _academicSemesterRepo;
        private IAcademicSponserRoleRepo<Academic_SponserRole> _academicSponserRoleRepo;
        private IAcademicSubmissionStatusRepo<Academic_SubmissionStatus> _academicSubmissionStatusRepo;
        private IAcademicThesisTypeRepo<Academic_ThesisType> _academicThesisTypeRepo;
        private IAcademicRelevanceTypeRepo<Academic_RelevanceType> _academicRelevanceTypeRepo;
        private IAcademicActivityTypeRepo<Academic_ActivityType> _academicActivityTypeRepo;
        private IAcademicExpansionItemRepo<Academic_ExpansionItem> _academicExpansionItemRepo;
        private IAcademicScopusCategoryRepo<Academic_ScopusCategory> _academicScopusCategoryRepo;
        private IAcademicProgramTitleTypeRepo<Academic_ProgramTitleType> _academicProgramTitleTypeRepo;
        private IAcademicSchoolTitleTypeRepo<Academic_SchoolTitleType> _academicSchoolTitleTypeRepo;
        private IAcademicAuthorOrderRepo<Academic_AuthorOrder> _academicAuthorOrderRepo;
        private IAcademicCommitteeRepo _academicCommitteeRepo;
        private IAcademicResearchProfileRepo _academicResearchProfileRepo;
        private IAcademicPublicationRepo _academicPublicationsRepo;
        private IAcademicScientificActivityRepo _academicScientificActivityRepo;
        private IAcademicProfDevCommunityServiceRepo _academicProfDevCommunityServiceRepo;
        private IAcademicAwardRepo _academicAwardRepo;
        private IAcademicSponserRepo _academicSponserRepo;
        private IAcademicCoExtraCurricularActivityRepo _academicCoExtraCurricularActivityRepo;
        private IAcademicPGSupervisionRepo _academicPGSupervisionRepo;
        private IAcademicStructInstCapBuildExpansionRepo _academicStructInstCapBuildExpansionRepo;
        /// <summary>
        /// These two master-request repositories are both built on the shared context.
        /// </summary>
        private IBranchMasterRequestRepo<Entities.WfMasterRequest> _branchMasterRequestRepo;
        private IMasterRequestRepo<Entities.WfMasterRequest> _masterRequestRepo;
        private ISecurityUserRepo<Entities.SecurityUser> _securityUserRepo;
        private ITrackRepo<Entities.WfTrack> _trackRepo;
        private IEmployeeRepo<Entities.Employee> _employeeRepo;
        private IEmployeeDelegationRepo<Entities.EmpDelegation> _employeeDelegationRepo;
        private IWfCommonRepo _wfCommenRepo;
        private IFingerAreaRepo _fingerAreaRepo;
        private IFingerAreaRegionRepo<Entities.General.FingerAreaRegion> _fingerAreaRegionRepo;
        private IFingerAreaUnitRepo<Entities.General.FingerAreaUnit> _fingerAreaUnitRepo;
        private IFingerprintsOutsideProjectRepo _fingerprintsOutsideProjectRepo;
        /// <summary>
        /// SyncWithPayRollRepo copies rows over its own Dapper connections, so its writes are not
        /// part of Commit's transaction and happen as soon as its methods run.
        /// </summary>
        private ISyncWithPayRollRepo _syncWithPayRollRepo;
        private IChangeInOutAttendanceRepo _changeInOutAttendanceRepo;
        private IFollowRequestRepo _followRequestRepo;
        private ITimeSheetRequestDetailRepo _timeSheetRequestDetailRepo;
        private IPrintBusinessCardRequestRepo _printBusinessCardRequestRepo;
        private IScholarshipRequestRepo _scholarshipRequestRepo;
        private INewSectionDepartRequestRepo _newSectionDepartRequestRepo;
        private IChangeSectionDepartRequestRepo _changeSectionDepartRequestRepo;
        private IScholarshipTypeRepo<Entities.BasicData.ScholarshipType> _scholarshipTypeRepo;
        private IkeepingTypesRepo _keepingTypeRepo;
        private IMedicalInsuranceRequestRepo _medicalInsuranceRequestRepo;
        private IBackToWorkRequestRepo _backToWorkRequestRepo;
        private IIntroductionletterRequestRepo _introductionletterRequestRepo;
        private INewHireRequestRepo _newHireRequestRepo;
        private INewHireRequestSignatureRepo _newHireRequestSignatureRepo;
        private IMedicalInquiryRequestRepo _medicalInquiryRequestRepo;
        private IReimbursementRequestRepo _reimbursementRequestRepo;
        private IPermissionRequestRepo _permissionRequestRepo;
        private IPermissionRequestSignatureRepo _permissionRequestSignatureRepo;
        private ICombinedVacationRequestRepo _combinedVacationRequestRepo;
        private ICombinedVacationsRequestSignatureRepo _combinedVacationsRequestSignatureRepo;
        private IClientVacationsRequestSignatureRepo _clientVacationsRequestSignatureRepo;
        private IClientPromotionsRequestSignatureRepo _clientPromotionsRequestSignatureRepo;
        private IFingerPrintRequestRepo _fingerPrintRequestRepo;
        private IFingerPrintRequestSignatureRepo _fingerPrintRequestSignatureRepo;
        private ILoanRequestRepo _loanRequestRepo;
        private ILoanRequestSignatureRepo _loanRequestSignatureRepo;
        private ILoanTypeRepo _loanTypeRepo;
        private IOverTimeRequestRepo _overTimeRequestRepo;
        private IOverTimeRequestSignatureRepo _overTimeRequestSignatureRepo;
        private IOverTimeRequestFinalSignatureRepo _overTimeRequestFinalSignatureRepo;
        private IBonusesRequestRepo _bonusesRequestRepo;
        private IPenaltyRequestRepo _penaltyRequestRepo;
        private IPenaltyRequestSignaturesRepo _penaltyRequestSignaturesRepo;
        private IChangeEmployeeDataRequestRepo _changeEmployeeDataRequestRepo;
        private IPromotionRequestRepo _promotionRequestRepo;
        private IPromotionRequestSignaturRepo _promotionRequestSignaturRepo;
        private ICompensationAllowanceTypeRepo _compensationAllowanceTypeRepo;
        private ICompensationDayOfRequestRepo _compensationDayOfRequestRepo;
        private ICompensationDayOfRequestSignatureRepo _compensationDayOfRequestSignatureRepo;
        private ICompensationDayOfRequestFinalSignatureRepo _compensationDayOfRequestFinalSignatureRepo;
        private IMaintenancesRequestRepo _maintenancesRequestRepo;
        private IVehicleRequestRepo _vehicleRequestRepo;
        private ITargetRequestRepo _targetRequestRepo;
        private IGeneralRequestRepo _generalRequestRepo;
        private IResignationRequestRepo _resignationRequestRepo;
        private IResignationRequestSignatureRepo _resignationRequestSignatureRepo;
        private IResidenceRequestRepo _residenceRequestRepo;
        private ITransferRequestFromDepartmentRepo _transferRequestFromDepartmentRepo;
        private IFinancialPaymentHrRequestRepo _financialPaymentHrRequestRepo;
        private IFinancialPaymentRequestRepo _financialPaymentRequestRepo;
        private IFingerAreaEmployeeRequestRepo _fingerAreaEmployeeRequestRepo;
        private IAirTicketRequestRepo _airTicketRequestRepo;
        private IAirTicketRequestSignatureRepo _airTicketRequestSignatureRepo;
        private IAirTicketOfferRepo _airTicketOfferRepo;
        private IOverTimeSymphonyRequestRepo _overTimeSymphonyRequestRepo;
        private IOverTimeSymphonyRequestSignatureRepo _overTimeSymphonyRequestSignatureRepo;
        private INotificationRepo _notificationRepo;
        private IChangeDayOffRequestRepo _changeDayOffRequestRepo;
        private IChangeDayOffRequestSignatureRepo _changeDayOffRequestSignatureRepo;
        private IEmployeeDelegationRequestRepo _employeeDelegationRequestRepo;
        private ISocialCareRequestRepo _socialCareRequestRepo;
        private ITaskForceRequestRepo _taskForceRequestRepo;
        private IPositionTasksRepo _positionTasksRepo;
        private IMonthlyEffectsRequestRepo _monthlyEffectsRequestRepo;
        private IStoreTransactionRequestRepo _storeTransactionRequestRepo;
        private IManpowerBudgetRequestRepo _manpowerBudgetRequestRepo;
        private ISalaryAdvanceRequestRepo _salaryAdvanceRequestRepo;
        private IOverTimeTypeRepo _overTimeTypeRepo;
        private IGeneralRequestTypeRepo _generalRequestTypeRepo;
        private IResignationReasonRepo _resignationReasonRepo;
        private IDisclaimerRequestSignatureRepo _disclaimerRequestSignatureRepo;
        private IResidenceTypeRepo _residenceTypeRepo;
        private ITypeResidencyFeeRepo _typeResidencyFeeRepo;
        private IFinancialPaymentTypeRepo _financialPaymentTypeRepo;
        private ICostCenterRepo _costCenterRepo;
        private ISocialCareTypeRepo _socialCareTypeRepo;
        private IGeneralRequestTypeCategoryRepo _generalRequestTypeCategoryRepo;
        private IVehicleTypeRepo _vehicleTypeRepo;
        private IDirectionRepo _directionRepo;
        private IMaintenanceTypeRepo _maintenanceTypeRepo;
        private IMonthlyEffectTypeRepo _monthlyEffectTypeRepo;
        private ILetterTypeRepo _letterTypeRepo;
        private ILetterAuthorityRepo _letterAuthorityRepo;
        private IMissionPlaceRepo _missionPlaceRepo;
        private IOverTimeEventTypeRepo _overTimeEventTypeRepo;
        private IFingerPrintTypeRepo _fingerPrintTypeRepo;
        private IPenaltyTypeRepo _penaltyTypeRepo;
        private ITimePermissionsTypeRepo _timePermissionsTypeRepo;
        private IWfEmployeeTrackRepo<Entities.WfEmployeeTrack> _wfEmployeeTrackRepo;
        private IOtherEmployeeTrackRepo<WfOtherEmployeeTrack> _otherEmployeeTrackRepo;
        private IVacationTypeRepo _vacationTypeRepo;
        private IDocumentsTypesRepo _documentsTypesRepo;
        private IContractRepo _contractRepo;
        private IProjectContractRepo _projectContractRepo;
        /// <summary>
        /// Typed as IGenericReadRepository although the instances created are
        /// GenericRepository&lt;T, int&gt;. Callers reach only what that interface declares.
        /// </summary>
        private IGenericReadRepository<CurrenciesRate> _currenciesRateRepo;
        private IGenericReadRepository<WF_Keeping> _keepingRepo;
        private IPositionConditionRepo _positionConditionRepo;
        private IReplacementEmployeeRepo _replacementEmployeeRepo;
        private ISecurityGroupRepo<SecurityGroup> _securityGroupRepo;
        /// <summary>
        /// GenericAuditRepository instances are built separately for each entity type, all with an
        /// int key type.
        /// </summary>
        private IGenericAuditRepository<WifiNetwork, int> _wifiNetworkRepo;
        private IGenericAuditRepository<DisclaimerCondition, int> _disclaimerConditionRepo;
        private IOnboardingChecklistTypeRepo _onboardingChecklistTypeRepo;
        private INewHireOnboardingChecklistRepo _newHireOnboardingChecklistRepo;
        private IEmploymentStatusTypesRepo _employmentStatusTypesRepo;
        private IGenericAuditRepository<HealthCertificateType, int> _healthCertificateTypeRepo;
        private IGenericAuditRepository<News, int> _newsRepo;
        private IPurchasesRequestRepo _purchasesRequestRepo;
        private IConslidatedPurchasesRequestRepo _conslidatedPurchasesRequestRepo;
        private INewEmployeesRequestRepo _newEmployeesRequestRepo;
        private INewEmployeesRequestSignatureRepo _newEmployeesRequestSignatureRepo;
        private INewJobRequestRepo _newJobRequestRepo;
        private IJobOfferRequestRepo<JobOfferRequest> _jobOfferRequestRepo;
        private IAssignmentRequestRepo _assignmentRequestRepo;
        private IRenewContractRequestRepo _renewContractRequestRepo;
        private IHousingEmployeeRequestRepo _housingEmployeeRequestRepo;
        private ICasualRequestRepo _casualRequestRepo;
        private ICasualRequestSignatureRepo _casualRequestSignatureRepo;
        private IHireCandidateRequestRepo _hireCandidateRequestRepo;
        private IRehireEmployeeRequestRepo _rehireEmployeeRequestRepo;
        private ITrainingCourseRequestRepo _trainingCourseRequestRepo;
        private IHealthCertificateRequestRepo _healthCertificateRequestRepo;
        private IBudgetRepo _budgetRepo;
        private IBonusTypeRepo _bonusTypeRepo;
        private IRequestTypeRepo _requestTypeRepo;
        private IRequestTypeClosingExceptionRepo _requestTypeClosingExceptionRepo;
        private IBasisConfigurationRepo _basisConfigurationRepo;
        private IGenericRepository<HealthCard, int> _healthCardRepo;
        private IClientMasterRequestRepo<Entities.WfClientMasterRequest> _clientMasterRequestRepo;
        private IClientTransferRequestRepo _clientTransferRequestRepo;
        private IClientTaskForceRequestRepo _clientTaskForceRequestRepo;
        private IFingerAreaProjectRepo _fingerAreaProjectRepo;
        private ICircularsDecisionTypeRepo _circularsDecisionTypeRepo;
        private ICircularsDecisionRepo _circularsDecisionRepo;
        private IFingerPrintInOutProjectRepo _fingerPrintInOutProjectRepo;
        private IEmployeeRuleFilterRepo _employeeRuleFilterRepo;
        private IEmployeeRuleFilterDetailRepo _employeeRuleFilterDetailRepo;
        private IGeneralTypeRepo _generalTypeRepo;
        private IEmailNotificationRepo _emailNotificationRepo;
        private IUserTypeRepository<UserType> _userTypeRepo;
        private IUsersTrackNotificationRepo<WfUserTrackNotification> _usersTrackNotification;
        private IVacationPlanRepo _vacationPlanRepo;
        private ISyncLogExceptionRepo _syncLogExceptionRepo;
        private IReplacementOrganizationStructureRepo _replacementOrganizationStructureRepo;
        private ICategoryTaskRepo _categoryTaskRepo;
        private ITaskRepo _taskRepo;
        private ITaskFileRepo _taskFileRepo;
        private IGenericAuditRepository<ClientCountry, int> _clientCountryRepo;
        private ICountryConfigrationRepo _countryConfigrationRepo;
        private IGenericRepository<UserTypeDisclaimerCondition, int> _userTypeDisclaimerConditionRepo;
        private IGenericRepository<DisclaimerSignatureCondition, int> _disclaimerSignatureConditionRepo;
        private IGenericRepository<MobileTheme, int> _mobileThemeRepo;
        private IGenericAuditRepository<BlockedPassword, int> _blockedPasswordRepo;
        private IRequestTrackerRepo _requestTrackerRepo;
        private IConfigParametersRepo _configParametersRepo;
        private IMobileAppVersionRepo _mobileAppVersionRepo;

        /// <summary>
        /// Each property uses ??=, so the first read builds the repository on the shared context
        /// and stores it, and later reads return the stored one.
        /// </summary>
        public IHelpdeskRequestRepo HelpdeskRequestRepo => _helpdeskRequestRepo ??= new HelpdeskRequestRepo(_context);
        public IAcademicAgencyNatureRepo<Academic_AgencyNature> AcademicAgencyNatureRepo => _academicAgencyNatureRepo ??= new AcademicAgencyNatureRepo(_context);
        public IAcademicAgencyTypeRepo<Academic_AgencyType> AcademicAgencyTypeRepo => _academicAgencyTypeRepo ??= new AcademicAgencyTypeRepo(_context);
        public IAcademicAwardTypeRepo<Academic_AwardType> AcademicAwardTypeRepo => _academicAwardTypeRepo ??= new AcademicAwardTypeRepo(_context);
        public IAcademicBeneficiaryTypeRepo<Academic_BeneficiaryType> AcademicBeneficiaryTypeRepo => _academicBeneficiaryTypeRepo ??= new AcademicBeneficiaryTypeRepo(_context);
        public IAcademicCoExtraCurricularLocationRepo<Academic_CoExtraCurricularLocation> AcademicCoExtraCurricularLocationRepo => _academicCoExtraCurricularLocationRepo ??= new AcademicCoExtraCurricularLocationRepo(_context);
        public IAcademicCommitteeAuthorizationRepo<Academic_CommitteeAuthorization> AcademicCommitteeAuthorizationRepo => _academicCommitteeAuthorizationRepo ??= new AcademicCommitteeAuthorizationRepo(_context);
        public IAcademicCommitteeCategoryRepo<Academic_CommitteeCategory> AcademicCommitteeCategoryRepo => _academicCommitteeCategoryRepo ??= new AcademicCommitteeCategoryRepo(_context);
        public IAcademicCommitteeLevelRepo<Academic_CommitteeLevel> AcademicCommitteeLevelRepo => _academicCommitteeLevelRepo ??= new AcademicCommitteeLevelRepo(_context);
        public IAcademicCommitteeRoleRepo<Academic_CommitteeRole> AcademicCommitteeRoleRepo => _academicCommitteeRoleRepo ??= new AcademicCommitteeRoleRepo(_context);
        public IAcademicCommitteeTypeRepo<Academic_CommitteeType> AcademicCommitteeTypeRepo => _academicCommitteeTypeRepo ??= new AcademicCommitteeTypeRepo(_context);
        public IAcademicCourseLevelRepo<Academic_CourseLevel> AcademicCourseLevelRepo => _academicCourseLevelRepo ??= new AcademicCourseLevelRepo(_context);
        public IAcademicCurricularActivityCategoryRepo<Academic_CurricularActivityCategory> AcademicCurricularActivityCategoryRepo => _academicCurricularActivityCategoryRepo ??= new AcademicCurricularActivityCategoryRepo(_context);
        public IAcademicCurricularActivityTypeRepo<Academic_CurricularActivityType> AcademicCurricularActivityTypeRepo => _academicCurricularActivityTypeRepo ??= new AcademicCurricularActivityTypeRepo(_context);
        public IAcademicFundStatusRepo<Academic_FundStatus> AcademicFundStatusRepo => _academicFundStatusRepo ??= new AcademicFundStatusRepo(_context);
        public IAcademicInstituteRepo<Academic_Institute> AcademicInstituteRepo => _academicInstituteRepo ??= new AcademicInstituteRepo(_context);
        public IAcademicLogisticRepo<Academic_Logistic> AcademicLogisticRepo => _academicLogisticRepo ??= new AcademicLogisticRepo(_context);
        public IAcademicNURoleRepo<Academic_NURole> AcademicNURoleRepo => _academicNURoleRepo ??= new AcademicNURoleRepo(_context);
        public IAcademicOnCampusLocationRepo<Academic_OnCampusLocation> AcademicOnCampusLocationRepo => _academicOnCampusLocationRepo ??= new AcademicOnCampusLocationRepo(_context);
        public IAcademicOutcomeTypeRepo<Academic_OutComeType> AcademicOutcomeTypeRepo => _academicOutcomeTypeRepo ??= new AcademicOutcomeTypeRepo(_context);
        public IAcademicPartnerRepo<Academic_Partener> AcademicPartnerRepo => _academicPartnerRepo ??= new AcademicPartnerRepo(_context);
        public IAcademicPGSupervisionStatusRepo<Academic_PgsupervisionStatus> AcademicPGSupervisionStatusRepo => _academicPGSupervisionStatusRepo ??= new AcademicPGSupervisionStatusRepo(_context);
        public IAcademicProfDevCommunityServiceStatusRepo<Academic_ProfDevCommunityServiceStatus> AcademicProfDevCommunityServiceStatusRepo => _academicProfDevCommunityServiceStatusRepo ??= new AcademicProfDevCommunityServiceStatusRepo(_context);
        public IAcademicProfDevCommunityServiceTypeRepo<Academic_ProfDevCommunityServiceType> AcademicProfDevCommunityServiceTypeRepo => _academicProfDevCommunityServiceTypeRepo ??= new AcademicProfDevCommunityServiceTypeRepo(_context);
        public IAcademicProjectTypeRepo<Academic_ProjectType> AcademicProjectTypeRepo => _academicProjectTypeRepo ??= new AcademicProjectTypeRepo(_context);
        public IAcademicPublicationStatusRepo<Academic_PublicationStatus> AcademicPublicationStatusRepo => _academicPublicationStatusRepo ??= new AcademicPublicationStatusRepo(_context);
        public IAcademicPublicationTypeRepo<Academic_PublicationType> AcademicPublicationTypeRepo => _academicPublicationTypeRepo ??= new AcademicPublicationTypeRepo(_context);
        public IAcademicRecurrenceTypeRepo<Academic_RecurrenceType> AcademicRecurrenceTypeRepo => _academicRecurrenceTypeRepo ??= new AcademicRecurrenceTypeRepo(_context);
        public IAcademicResearchProfileTypeRepo<Academic_ResearchProfileType> AcademicResearchProfileTypeRepo => _academicResearchProfileTypeRepo ??= new AcademicResearchProfileTypeRepo(_context);
        public IAcademicScientificActivityTypeRepo<Academic_ScientificActivityType> AcademicScientificActivityTypeRepo => _academicScientificActivityTypeRepo ??= new AcademicScientificActivityTypeRepo(_context);
        public IAcademicSemesterRepo<Academic_Semester> AcademicSemesterRepo => _academicSemesterRepo ??= new AcademicSemesterRepo(_context);
        public IAcademicSponserRoleRepo<Academic_SponserRole> AcademicSponserRoleRepo => _academicSponserRoleRepo ??= new AcademicSponserRoleRepo(_context);
        public IAcademicSubmissionStatusRepo<Academic_SubmissionStatus> AcademicSubmissionStatusRepo => _academicSubmissionStatusRepo ??= new AcademicSubmissionStatusRepo(_context);
        public IAcademicThesisTypeRepo<Academic_ThesisType> AcademicThesisTypeRepo => _academicThesisTypeRepo ??= new AcademicThesisTypeRepo(_context);
        public IAcademicRelevanceTypeRepo<Academic_RelevanceType> AcademicRelevanceTypeRepo => _academicRelevanceTypeRepo ??= new AcademicRelevanceTypeRepo(_context);
        public IAcademicActivityTypeRepo<Academic_ActivityType> AcademicActivityTypeRepo => _academicActivityTypeRepo ??= new AcademicActivityTypeRepo(_context);
        public IAcademicExpansionItemRepo<Academic_ExpansionItem> AcademicExpansionItemRepo => _academicExpansionItemRepo ??= new AcademicExpansionItemRepo(_context);
        public IAcademicScopusCategoryRepo<Academic_ScopusCategory> AcademicScopusCategoryRepo => _academicScopusCategoryRepo ??= new AcademicScopusCategoryRepo(_context);
        public IAcademicProgramTitleTypeRepo<Academic_ProgramTitleType> AcademicProgramTitleTypeRepo => _academicProgramTitleTypeRepo ??= new AcademicProgramTitleTypeRepo(_context);
        public IAcademicSchoolTitleTypeRepo<Academic_SchoolTitleType> AcademicSchoolTitleTypeRepo => _academicSchoolTitleTypeRepo ??= new AcademicSchoolTitleTypeRepo(_context);
        public IAcademicAuthorOrderRepo<Academic_AuthorOrder> AcademicAuthorOrderRepo => _academicAuthorOrderRepo ??= new AcademicAuthorOrderRepo(_context);
        /// <summary>
        /// From here the academic repositories have non-generic interfaces, but they are built and
        /// cached the same way.
        /// </summary>
        public IAcademicCommitteeRepo AcademicCommitteeRepo => _academicCommitteeRepo ??= new AcademicCommitteeRepo(_context);
        public IAcademicResearchProfileRepo AcademicResearchProfileRepo => _academicResearchProfileRepo ??= new AcademicResearchProfileRepo(_context);
        public IAcademicPublicationRepo AcademicPublicationsRepo => _academicPublicationsRepo ??= new AcademicPublicationRepo(_context);
        public IAcademicScientificActivityRepo AcademicScientificActivityRepo => _academicScientificActivityRepo ??= new AcademicScientificActivityRepo(_context);
        public IAcademicProfDevCommunityServiceRepo AcademicProfDevCommunityServiceRepo => _academicProfDevCommunityServiceRepo ??= new AcademicProfDevCommunityServiceRepo(_context);
        public IAcademicAwardRepo AcademicAwardRepo => _academicAwardRepo ??= new AcademicAwardRepo(_context);
        public IAcademicSponserRepo AcademicSponserRepo => _academicSponserRepo ??= new AcademicSponserRepo(_context);
        public IAcademicCoExtraCurricularActivityRepo AcademicCoExtraCurricularActivityRepo => _academicCoExtraCurricularActivityRepo ??= new AcademicCoExtraCurricularActivityRepo(_context);
        public IAcademicPGSupervisionRepo AcademicPGSupervisionRepo => _academicPGSupervisionRepo ??= new AcademicPGSupervisionRepo(_context);
        public IAcademicStructInstCapBuildExpansionRepo AcademicStructInstCapBuildExpansionRepo => _academicStructInstCapBuildExpansionRepo ??= new AcademicStructInstCapBuildExpansionRepo(_context);
        public IBranchMasterRequestRepo<Entities.WfMasterRequest> BranchMasterRequestRepo => _branchMasterRequestRepo ??= new BranchMasterRequestRepo(_context);
        public IMasterRequestRepo<Entities.WfMasterRequest> MasterRequestRepo => _masterRequestRepo ??= new MasterRequestRepo(_context);
        public ISecurityUserRepo<Entities.SecurityUser> SecurityUserRepo => _securityUserRepo ??= new SecurityUserRepo(_context);
        /// <summary>
        /// TrackRepo, like the other repositories shown with a Dispose method, disposes the shared
        /// context when disposed, which ends that context for this whole unit of work.
        /// </summary>
        public ITrackRepo<Entities.WfTrack> TrackRepo => _trackRepo ??= new TrackRepo(_context);
        public IEmployeeRepo<Entities.Employee> EmployeeRepo => _employeeRepo ??= new EmployeeRepo(_context);
        public IEmployeeDelegationRepo<Entities.EmpDelegation> EmployeeDelegationRepo => _employeeDelegationRepo ??= new EmployeeDelegationRepo(_context);
        public IWfCommonRepo WfCommenRepo => _wfCommenRepo ??= new WfCommonRepo(_context);
        public IFingerAreaRepo FingerAreaRepo => _fingerAreaRepo ??= new FingerAreaRepo(_context);
        public IFingerAreaRegionRepo<Entities.General.FingerAreaRegion> FingerAreaRegionRepo => _fingerAreaRegionRepo ??= new FingerAreaRegionRepo(_context);
        public IFingerAreaUnitRepo<Entities.General.FingerAreaUnit> FingerAreaUnitRepo => _fingerAreaUnitRepo ??= new FingerAreaUnitRepo(_context);
        public IFingerprintsOutsideProjectRepo FingerprintsOutsideProjectRepo => _fingerprintsOutsideProjectRepo ??= new FingerprintsOutsideProjectRepo(_context);
        /// <summary>
        /// A failure in its per-table methods reaches the caller. Changes other repositories staged
        /// in the context remain staged until Commit.
        /// </summary>
        public ISyncWithPayRollRepo SyncWithPayRollRepo => _syncWithPayRollRepo ??= new SyncWithPayRollRepo(_context);
        public IChangeInOutAttendanceRepo ChangeInOutAttendanceRepo => _changeInOutAttendanceRepo ??= new ChangeInOutAttendanceRepo(_context);
        public IFollowRequestRepo FollowRequestRepo => _followRequestRepo ??= new FollowRequestRepo(_context);
        public ITimeSheetRequestDetailRepo TimeSheetRequestDetailRepo => _timeSheetRequestDetailRepo ??= new TimeSheetRequestDetailRepo(_context);
        public IPrintBusinessCardRequestRepo PrintBusinessCardRequestRepo => _printBusinessCardRequestRepo ??= new PrintBusinessCardRequestRepo(_context);
        public IScholarshipRequestRepo ScholarshipRequestRepo => _scholarshipRequestRepo ??= new ScholarshipRequestRepo(_context);
        public INewSectionDepartRequestRepo NewSectionDepartRequestRepo => _newSectionDepartRequestRepo ??= new NewSectionDepartRequestRepo(_context);
        public IChangeSectionDepartRequestRepo ChangeSectionDepartRequestRepo => _changeSectionDepartRequestRepo ??= new ChangeSectionDepartRequestRepo(_context);
        public IScholarshipTypeRepo<Entities.BasicData.ScholarshipType> ScholarshipTypeRepo => _scholarshipTypeRepo ??= new ScholarshipTypeRepo(_context);
        public IkeepingTypesRepo KeepingTypeRepo => _keepingTypeRepo ??= new KeepingTypesRepo(_context);
        public IMedicalInsuranceRequestRepo MedicalInsuranceRequestRepo => _medicalInsuranceRequestRepo ??= new MedicalInsuranceRequestRepo(_context);
        public IBackToWorkRequestRepo BackToWorkRequestRepo => _backToWorkRequestRepo ??= new BackToWorkRequestRepo(_context);
        public IIntroductionletterRequestRepo IntroductionletterRequestRepo => _introductionletterRequestRepo ??= new IntroductionletterRequestRepo(_context);
        public INewHireRequestRepo NewHireRequestRepo => _newHireRequestRepo ??= new NewHireRequestRepo(_context);
        public INewHireRequestSignatureRepo NewHireRequestSignatureRepo => _newHireRequestSignatureRepo ??= new NewHireRequestSignatureRepo(_context);
        public IMedicalInquiryRequestRepo MedicalInquiryRequestRepo => _medicalInquiryRequestRepo ??= new MedicalInquiryRequestRepo(_context);
        public IReimbursementRequestRepo ReimbursementRequestRepo => _reimbursementRequestRepo ??= new ReimbursementRequestRepo(_context);
        public IPermissionRequestRepo PermissionRequestRepo => _permissionRequestRepo ??= new PermissionRequestRepo(_context);
        public IPermissionRequestSignatureRepo PermissionRequestSignatureRepo => _permissionRequestSignatureRepo ??= new PermissionRequestSignatureRepo(_context);
        public ICombinedVacationRequestRepo CombinedVacationRequestRepo => _combinedVacationRequestRepo ??= new CombinedVacationRequestRepo(_context);
        public ICombinedVacationsRequestSignatureRepo CombinedVacationsRequestSignatureRepo => _combinedVacationsRequestSignatureRepo ??= new CombinedVacationsRequestSignatureRepo(_context);
        public IClientVacationsRequestSignatureRepo ClientVacationsRequestSignatureRepo => _clientVacationsRequestSignatureRepo ??= new ClientVacationsRequestSignatureRepo(_context);
        public IClientPromotionsRequestSignatureRepo ClientPromotionsRequestSignatureRepo => _clientPromotionsRequestSignatureRepo ??= new ClientPromotionsRequestSignatureRepo(_context);
        public IFingerPrintRequestRepo FingerPrintRequestRepo => _fingerPrintRequestRepo ??= new FingerPrintRequestRepo(_context);
        public IFingerPrintRequestSignatureRepo FingerPrintRequestSignatureRepo => _fingerPrintRequestSignatureRepo ??= new FingerPrintRequestSignatureRepo(_context);
        public ILoanRequestRepo LoanRequestRepo => _loanRequestRepo ??= new LoanRequestRepo(_context);
        public ILoanRequestSignatureRepo LoanRequestSignatureRepo => _loanRequestSignatureRepo ??= new LoanRequestSignatureRepo(_context);
        public ILoanTypeRepo LoanTypeRepo => _loanTypeRepo ??= new LoanTypeRepo(_context);
        public IOverTimeRequestRepo OverTimeRequestRepo => _overTimeRequestRepo ??= new OverTimeRequestRepo(_context);
        public IOverTimeRequestSignatureRepo OverTimeRequestSignatureRepo => _overTimeRequestSignatureRepo ??= new OverTimeRequestSignatureRepo(_context);
        public IOverTimeRequestFinalSignatureRepo OverTimeRequestFinalSignatureRepo => _overTimeRequestFinalSignatureRepo ??= new OverTimeRequestFinalSignatureRepo(_context);
        public IBonusesRequestRepo BonusesRequestRepo => _bonusesRequestRepo ??= new BonusesRequestRepo(_context);
        public IPenaltyRequestRepo PenaltyRequestRepo => _penaltyRequestRepo ??= new PenaltyRequestRepo(_context);
        public IPenaltyRequestSignaturesRepo PenaltyRequestSignaturesRepo => _penaltyRequestSignaturesRepo ??= new PenaltyRequestSignaturesRepo(_context);
        public IChangeEmployeeDataRequestRepo ChangeEmployeeDataRequestRepo => _changeEmployeeDataRequestRepo ??= new ChangeEmployeeDataRequestRepo(_context);
        public IPromotionRequestRepo PromotionRequestRepo => _promotionRequestRepo ??= new PromotionRequestRepo(_context);
        public IPromotionRequestSignaturRepo PromotionRequestSignaturRepo => _promotionRequestSignaturRepo ??= new PromotionRequestSignaturRepo(_context);
        public ICompensationAllowanceTypeRepo CompensationAllowanceTypeRepo => _compensationAllowanceTypeRepo ??= new CompensationAllowanceTypeRepo(_context);
        public ICompensationDayOfRequestRepo CompensationDayOfRequestRepo => _compensationDayOfRequestRepo ??= new CompensationDayOfRequestRepo(_context);
        public ICompensationDayOfRequestSignatureRepo CompensationDayOfRequestSignatureRepo => _compensationDayOfRequestSignatureRepo ??= new CompensationDayOfRequestSignatureRepo(_context);
        public ICompensationDayOfRequestFinalSignatureRepo CompensationDayOfRequestFinalSignatureRepo => _compensationDayOfRequestFinalSignatureRepo ??= new CompensationDayOfRequestFinalSignatureRepo(_context);
        public IMaintenancesRequestRepo MaintenancesRequestRepo => _maintenancesRequestRepo ??= new MaintenancesRequestRepo(_context);
        public IVehicleRequestRepo VehicleRequestRepo => _vehicleRequestRepo ??= new VehicleRequestRepo(_context);
        public ITargetRequestRepo TargetRequestRepo => _targetRequestRepo ??= new TargetRequestRepo(_context);
        public IGeneralRequestRepo GeneralRequestRepo => _generalRequestRepo ??= new GeneralRequestRepo(_context);
        public IResignationRequestRepo ResignationRequestRepo => _resignationRequestRepo ??= new ResignationRequestRepo(_context);
        public IResignationRequestSignatureRepo ResignationRequestSignatureRepo => _resignationRequestSignatureRepo ??= new ResignationRequestSignatureRepo(_context);
        public IResidenceRequestRepo ResidenceRequestRepo => _residenceRequestRepo ??= new ResidenceRequestRepo(_context);
        public ITransferRequestFromDepartmentRepo TransferRequestFromDepartmentRepo => _transferRequestFromDepartmentRepo ??= new TransferRequestFromDepartmentRepo(_context);
        public IFinancialPaymentHrRequestRepo FinancialPaymentHrRequestRepo => _financialPaymentHrRequestRepo ??= new FinancialPaymentHrRequestRepo(_context);
        public IFinancialPaymentRequestRepo FinancialPaymentRequestRepo => _financialPaymentRequestRepo ??= new FinancialPaymentRequestRepo(_context);
        public IFingerAreaEmployeeRequestRepo FingerAreaEmployeeRequestRepo => _fingerAreaEmployeeRequestRepo ??= new FingerAreaEmployeeRequestRepo(_context);
        public IAirTicketRequestRepo AirTicketRequestRepo => _airTicketRequestRepo ??= new AirTicketRequestRepo(_context);
        public IAirTicketRequestSignatureRepo AirTicketRequestSignatureRepo => _airTicketRequestSignatureRepo ??= new AirTicketRequestSignatureRepo(_context);
        public IAirTicketOfferRepo AirTicketOfferRepo => _airTicketOfferRepo ??= new AirTicketOfferRepo(_context);
        public IOverTimeSymphonyRequestRepo OverTimeSymphonyRequestRepo => _overTimeSymphonyRequestRepo ??= new OverTimeSymphonyRequestRepo(_context);
        public IOverTimeSymphonyRequestSignatureRepo OverTimeSymphonyRequestSignatureRepo => _overTimeSymphonyRequestSignatureRepo ??= new OverTimeSymphonyRequestSignatureRepo(_context);
        public INotificationRepo NotificationRepo => _notificationRepo ??= new NotificationRepo(_context);
        public IChangeDayOffRequestRepo ChangeDayOffRequestRepo => _changeDayOffRequestRepo ??= new ChangeDayOffRequestRepo(_context);
        public IChangeDayOffRequestSignatureRepo ChangeDayOffRequestSignatureRepo => _changeDayOffRequestSignatureRepo ??= new ChangeDayOffRequestSignatureRepo(_context);
        public IEmployeeDelegationRequestRepo EmployeeDelegationRequestRepo => _employeeDelegationRequestRepo ??= new EmployeeDelegationRequestRepo(_context);
        public ISocialCareRequestRepo SocialCareRequestRepo => _socialCareRequestRepo ??= new SocialCareRequestRepo(_context);
        public ITaskForceRequestRepo TaskForceRequestRepo => _taskForceRequestRepo ??= new TaskForceRequestRepo(_context);
        public IPositionTasksRepo PositionTasksRepo => _positionTasksRepo ??= new PositionTasksRepo(_context);
        public IMonthlyEffectsRequestRepo MonthlyEffectsRequestRepo => _monthlyEffectsRequestRepo ??= new MonthlyEffectsRequestRepo(_context);
        public IStoreTransactionRequestRepo StoreTransactionRequestRepo => _storeTransactionRequestRepo ??= new StoreTransactionRequestRepo(_context);
        public IManpowerBudgetRequestRepo ManpowerBudgetRequestRepo => _manpowerBudgetRequestRepo ??= new ManpowerBudgetRequestRepo(_context);
        public ISalaryAdvanceRequestRepo SalaryAdvanceRequestRepo => _salaryAdvanceRequestRepo ??= new SalaryAdvanceRequestRepo(_context);
        public IOverTimeTypeRepo OverTimeTypeRepo => _overTimeTypeRepo ??= new OverTimeTypeRepo(_context);
        public IGeneralRequestTypeRepo GeneralRequestTypeRepo => _generalRequestTypeRepo ??= new GeneralRequestTypeRepo(_context);
        public IResignationReasonRepo ResignationReasonRepo => _resignationReasonRepo ??= new ResignationReasonRepo(_context);
        public IDisclaimerRequestSignatureRepo DisclaimerRequestSignatureRepo => _disclaimerRequestSignatureRepo ??= new DisclaimerRequestSignatureRepo(_context);
        public IResidenceTypeRepo ResidenceTypeRepo => _residenceTypeRepo ??= new ResidenceTypeRepo(_context);
        public ITypeResidencyFeeRepo TypeResidencyFeeRepo => _typeResidencyFeeRepo ??= new TypeResidencyFeeRepo(_context);
        public IFinancialPaymentTypeRepo FinancialPaymentTypeRepo => _financialPaymentTypeRepo ??= new FinancialPaymentTypeRepo(_context);
        public ICostCenterRepo CostCenterRepo => _costCenterRepo ??= new CostCenterRepo(_context);
        public ISocialCareTypeRepo SocialCareTypeRepo => _socialCareTypeRepo ??= new SocialCareTypeRepo(_context);
        public IGeneralRequestTypeCategoryRepo GeneralRequestTypeCategoryRepo => _generalRequestTypeCategoryRepo ??= new GeneralRequestTypeCategoryRepo(_context);
        public IVehicleTypeRepo VehicleTypeRepo => _vehicleTypeRepo ??= new VehicleTypeRepo(_context);
        public IDirectionRepo DirectionRepo => _directionRepo ??= new DirectionRepo(_context);
        public IMaintenanceTypeRepo MaintenanceTypeRepo => _maintenanceTypeRepo ??= new MaintenanceTypeRepo(_context);
        public IMonthlyEffectTypeRepo MonthlyEffectTypeRepo => _monthlyEffectTypeRepo ??= new MonthlyEffectTypeRepo(_context);
        public ILetterTypeRepo LetterTypeRepo => _letterTypeRepo ??= new LetterTypeRepo(_context);
        public ILetterAuthorityRepo LetterAuthorityRepo => _letterAuthorityRepo ??= new LetterAuthorityRepo(_context);
        public IMissionPlaceRepo MissionPlaceRepo => _missionPlaceRepo ??= new MissionPlaceRepo(_context);
        public IOverTimeEventTypeRepo OverTimeEventTypeRepo => _overTimeEventTypeRepo ??= new OverTimeEventTypeRepo(_context);
        public IFingerPrintTypeRepo FingerPrintTypeRepo => _fingerPrintTypeRepo ??= new FingerPrintTypeRepo(_context);
        public IPenaltyTypeRepo PenaltyTypeRepo => _penaltyTypeRepo ??= new PenaltyTypeRepo(_context);
        public ITimePermissionsTypeRepo TimePermissionsTypeRepo => _timePermissionsTypeRepo ??= new TimePermissionsTypeRepo(_context);
        public IWfEmployeeTrackRepo<Entities.WfEmployeeTrack> WfEmployeeTrackRepo => _wfEmployeeTrackRepo ??= new WfEmployeeTrackRepo(_context);
        public IOtherEmployeeTrackRepo<WfOtherEmployeeTrack> OtherEmployeeTrackRepo => _otherEmployeeTrackRepo ??= new OtherEmployeeTrackRepo(_context);
        public IVacationTypeRepo VacationTypeRepo => _vacationTypeRepo ??= new VacationTypeRepo(_context);
        public IDocumentsTypesRepo DocumentsTypesRepo => _documentsTypesRepo ??= new DocumentsTypesRepo(_context);
        public IContractRepo ContractRepo => _contractRepo ??= new ContractRepo(_context);
        public IProjectContractRepo ProjectContractRepo => _projectContractRepo ??= new ProjectContractRepo(_context);
        /// <summary>
        /// CurrenciesRate and WF_Keeping both get a GenericRepository with an int key, exposed only
        /// through the read interface.
        /// </summary>
        public IGenericReadRepository<CurrenciesRate> CurrenciesRateRepo => _currenciesRateRepo ??= new GenericRepository<CurrenciesRate, int>(_context);
        public IGenericReadRepository<WF_Keeping> KeepingRepo => _keepingRepo ??= new GenericRepository<WF_Keeping, int>(_context);
        public IPositionConditionRepo PositionConditionRepo => _positionConditionRepo ??= new PositionConditionRepo(_context);
        public IReplacementEmployeeRepo ReplacementEmployeeRepo => _replacementEmployeeRepo ??= new ReplacementEmployeeRepo(_context);
        public ISecurityGroupRepo<SecurityGroup> SecurityGroupRepo => _securityGroupRepo ??= new SecurityGroupRepo(_context);
        /// <summary>
        /// Each audited entity type gets its own GenericAuditRepository instance, all over the same
        /// context.
        /// </summary>
        public IGenericAuditRepository<WifiNetwork, int> WifiNetworkRepo => _wifiNetworkRepo ??= new GenericAuditRepository<WifiNetwork, int>(_context);
        public IGenericAuditRepository<DisclaimerCondition, int> DisclaimerConditionRepo => _disclaimerConditionRepo ??= new GenericAuditRepository<DisclaimerCondition, int>(_context);
        public IOnboardingChecklistTypeRepo OnboardingChecklistTypeRepo => _onboardingChecklistTypeRepo ??= new OnboardingChecklistTypeRepo(_context);
        public INewHireOnboardingChecklistRepo NewHireOnboardingChecklistRepo => _newHireOnboardingChecklistRepo ??= new NewHireOnboardingChecklistRepo(_context);
        public IEmploymentStatusTypesRepo EmploymentStatusTypesRepo => _employmentStatusTypesRepo ??= new EmploymentStatusTypesRepo(_context);
        public IGenericAuditRepository<HealthCertificateType, int> HealthCertificateTypeRepo => _healthCertificateTypeRepo ??= new GenericAuditRepository<HealthCertificateType, int>(_context);
        public IGenericAuditRepository<News, int> NewsRepo => _newsRepo ??= new GenericAuditRepository<News, int>(_context);
        public IPurchasesRequestRepo PurchasesRequestRepo => _purchasesRequestRepo ??= new PurchasesRequestRepo(_context);
        public IConslidatedPurchasesRequestRepo ConslidatedPurchasesRequestRepo => _conslidatedPurchasesRequestRepo ??= new ConslidatedPurchasesRequestRepo(_context);
        public INewEmployeesRequestRepo NewEmployeesRequestRepo => _newEmployeesRequestRepo ??= new NewEmployeesRequestRepo(_context);
        public INewEmployeesRequestSignatureRepo NewEmployeesRequestSignatureRepo => _newEmployeesRequestSignatureRepo ??= new NewEmployeesRequestSignatureRepo(_context);
        public INewJobRequestRepo NewJobRequestRepo => _newJobRequestRepo ??= new NewJobRequestRepo(_context);
        public IJobOfferRequestRepo<JobOfferRequest> JobOfferRequestRepo => _jobOfferRequestRepo ??= new JobOfferRequestRepo(_context);
        public IAssignmentRequestRepo AssignmentRequestRepo => _assignmentRequestRepo ??= new AssignmentRequestRepo(_context);
        public IRenewContractRequestRepo RenewContractRequestRepo => _renewContractRequestRepo ??= new RenewContractRequestRepo(_context);
        public IHousingEmployeeRequestRepo HousingEmployeeRequestRepo => _housingEmployeeRequestRepo ??= new HousingEmployeeRequestRepo(_context);
        public ICasualRequestRepo CasualRequestRepo => _casualRequestRepo ??= new CasualRequestRepo(_context);
        public ICasualRequestSignatureRepo CasualRequestSignatureRepo => _casualRequestSignatureRepo ??= new CasualRequestSignatureRepo(_context);
        public IHireCandidateRequestRepo HireCandidateRequestRepo => _hireCandidateRequestRepo ??= new HireCandidateRequestRepo(_context);
        public IRehireEmployeeRequestRepo RehireEmployeeRequestRepo => _rehireEmployeeRequestRepo ??= new RehireEmployeeRequestRepo(_context);
        /// <summary>
        /// Course replacements staged by this repository are written by Commit in the same
        /// transaction as the master-request changes.
        /// </summary>
        public ITrainingCourseRequestRepo TrainingCourseRequestRepo => _trainingCourseRequestRepo ??= new TrainingCourseRequestRepo(_context);
        public IHealthCertificateRequestRepo HealthCertificateRequestRepo => _healthCertificateRequestRepo ??= new HealthCertificateRequestRepo(_context);
        public IBudgetRepo BudgetRepo => _budgetRepo ??= new BudgetRepo(_context);
        public IBonusTypeRepo BonusTypeRepo => _bonusTypeRepo ??= new BonusTypeRepo(_context);
        public IRequestTypeRepo RequestTypeRepo => _requestTypeRepo ??= new RequestTypeRepo(_context);
        public IRequestTypeClosingExceptionRepo RequestTypeClosingExceptionRepo => _requestTypeClosingExceptionRepo ??= new RequestTypeClosingExceptionRepo(_context);
        public IBasisConfigurationRepo BasisConfigurationRepo => _basisConfigurationRepo ??= new BasisConfigurationRepo(_context);
        /// <summary>
        /// HealthCard gets the full IGenericRepository interface, unlike CurrenciesRate and
        /// WF_Keeping.
        /// </summary>
        public IGenericRepository<HealthCard, int> HealthCardRepo => _healthCardRepo ??= new GenericRepository<HealthCard, int>(_context);
        public IClientMasterRequestRepo<Entities.WfClientMasterRequest> ClientMasterRequestRepo => _clientMasterRequestRepo ??= new ClientMasterRequestRepo(_context);
        public IClientTransferRequestRepo ClientTransferRequestRepo => _clientTransferRequestRepo ??= new ClientTransferRequestRepo(_context);
        public IClientTaskForceRequestRepo ClientTaskForceRequestRepo => _clientTaskForceRequestRepo ??= new ClientTaskForceRequestRepo(_context);
        public IFingerAreaProjectRepo FingerAreaProjectRepo => _fingerAreaProjectRepo ??= new FingerAreaProjectRepo(_context);
        public ICircularsDecisionTypeRepo CircularsDecisionTypeRepo => _circularsDecisionTypeRepo ??= new CircularsDecisionTypeRepo(_context);
        public ICircularsDecisionRepo CircularsDecisionRepo => _circularsDecisionRepo ??= new CircularsDecisionRepo(_context);
        public IFingerPrintInOutProjectRepo FingerPrintInOutProjectRepo => _fingerPrintInOutProjectRepo ??= new FingerPrintInOutProjectRepo(_context);
        public IEmployeeRuleFilterRepo EmployeeRuleFilterRepo => _employeeRuleFilterRepo ??= new EmployeeRuleFilterRepo(_context);
        public IEmployeeRuleFilterDetailRepo EmployeeRuleFilterDetailRepo => _employeeRuleFilterDetailRepo ??= new EmployeeRuleFilterDetailRepo(_context);
        public IGeneralTypeRepo GeneralTypeRepo => _generalTypeRepo ??= new GeneralTypeRepo(_context);
        public IEmailNotificationRepo EmailNotificationRepo => _emailNotificationRepo ??= new EmailNotificationRepo(_context);
        /// <summary>
        /// Backed by UserTypeRepository, whose edits are staged in this context and whose Dispose
        /// disposes it.
        /// </summary>
        public IUserTypeRepository<UserType> UserTypeRepo => _userTypeRepo ??= new UserTypeRepository(_context);
        public IUsersTrackNotificationRepo<WfUserTrackNotification> UsersTrackNotification => _usersTrackNotification ??= new UsersTrackNotificationRepo(_context);
        public IVacationPlanRepo VacationPlanRepo => _vacationPlanRepo ??= new VacationPlanRepo(_context);
        public ISyncLogExceptionRepo SyncLogExceptionRepo => _syncLogExceptionRepo ??= new SyncLogExceptionRepo(_context);
        public IReplacementOrganizationStructureRepo ReplacementOrganizationStructureRepo => _replacementOrganizationStructureRepo ??= new ReplacementOrganizationStructureRepo(_context);
        public ICategoryTaskRepo CategoryTaskRepo => _categoryTaskRepo ??= new CategoryTaskRepo(_context);
        public ITaskRepo TaskRepo => _taskRepo ??= new TaskRepo(_context);
        public ITaskFileRepo TaskFileRepo => _taskFileRepo ??= new TaskFileRepo(_context);
        public IGenericAuditRepository<ClientCountry, int> ClientCountryRepo => _clientCountryRepo ??= new GenericAuditRepository<ClientCountry, int>(_context);
        public ICountryConfigrationRepo CountryConfigrationRepo => _countryConfigrationRepo ??= new CountryConfigrationRepo(_context);
        /// <summary>
        /// These three are plain GenericRepository instances, not the audit variant used for
        /// ClientCountry and BlockedPassword.
        /// </summary>
        public IGenericRepository<UserTypeDisclaimerCondition, int> UserTypeDisclaimerConditionRepo => _userTypeDisclaimerConditionRepo ??= new GenericRepository<UserTypeDisclaimerCondition, int>(_context);
        public IGenericRepository<DisclaimerSignatureCondition, int> DisclaimerSignatureConditionRepo => _disclaimerSignatureConditionRepo ??= new GenericRepository<DisclaimerSignatureCondition, int>(_context);
        public IGenericRepository<MobileTheme, int> MobileThemeRepo => _mobileThemeRepo ??= new GenericRepository<MobileTheme, int>(_context);
        public IGenericAuditRepository<BlockedPassword, int> BlockedPasswordRepo => _blockedPasswordRepo ??= new GenericAuditRepository<BlockedPassword, int>(_context);
        public IRequestTrackerRepo RequestTrackerRepo => _requestTrackerRepo ??= new RequestTrackerRepo(_context);
        public IConfigParametersRepo ConfigParametersRepo => _configParametersRepo ??= new ConfigParametersRepo(_context);
        /// <summary>
        /// A new repository needs a backing field and a property like these. It must be built on
        /// the shared _context for its changes to join Commit.
        /// </summary>
        public IMobileAppVersionRepo MobileAppVersionRepo => _mobileAppVersionRepo ??= new MobileAppVersionRepo(_context);

        #endregion

        #region Save

        /// <summary>
        /// On the plain path the result is SaveChanges' count of written entries. On the audited
        /// path it is the number of audit entries instead.
        /// </summary>
        public int Commit()
        {
            // An audited action (LogData with auditing on) also writes its changes to the log
            // database, under the action's menu code.
            if (LogData != null && LogData.IsAuditingEnabled)
            {
                // CommitTransaction commits the business changes before any log row is written. If
                // LogSaveChangesData then fails, its exception leaves Commit while the changes
                // stay saved.
                var logEntries = CommitTransaction();
                LogSaveChangesData(logEntries);
                return logEntries.Count;
            }
            // If SaveChanges throws, the transaction is disposed without Commit and rolls back, so
            // no partial save remains.
            using (var transaction = _context.Database.BeginTransaction())
            {
                // Saves what every repository staged on the shared context.
                int count = _context.SaveChanges();
                transaction.Commit();
                return count;
            }
        }

        /// <summary>
        /// Saves in one transaction and returns one audit entry for each added, modified or deleted
        /// row; keys generated by the database are read after the save, into the key values and
        /// the added rows' new values.
        /// </summary>
        public List<AuditDataModel> CommitTransaction()
        {
            // Moves edited tracked entities to the Modified state before their states are read,
            // even if automatic change detection is switched off.
            _context.ChangeTracker.DetectChanges();
            // The audit entries are built and the list made concrete by ToList before the save.
            // SaveChanges turns Added and Modified entries into Unchanged and detaches Deleted
            // ones, after which the action and old values could no longer be read.
            var changed = _context.ChangeTracker.Entries()
                .Where(e => e.State == EntityState.Added || e.State == EntityState.Modified || e.State == EntityState.Deleted)
                .Select(e => new { Entry = e, Audit = CreateAuditEntry(e) })
                .ToList();

            // If SaveChanges throws, the using block disposes the transaction uncommitted, rolling
            // it back. The exception propagates and no audit list is returned.
            using (var transaction = _context.Database.BeginTransaction())
            {
                _context.SaveChanges();
                transaction.Commit();
            }

            // After the save the entries hold the values the database produced, so this second
            // pass fills in what was unknown before.
            foreach (var item in changed)
            {
                // Added rows get their new values serialized again, now including
                // database-generated values. For example, an identity key that held a temporary
                // value before the save now shows the key the database assigned.
                if (item.Audit.Action == nameof(EntityState.Added))
                    item.Audit.NewValues = JsonSerializer.Serialize(item.Entry.Properties.ToDictionary(p => p.Metadata.Name, p => p.CurrentValue));
                // Key values are taken after the save for every action, so added rows record their
                // generated key. Modified and deleted rows record the key they already had.
                item.Audit.KeyValues = JsonSerializer.Serialize(item.Entry.Properties
                    .Where(p => p.Metadata.IsPrimaryKey())
                    .ToDictionary(p => p.Metadata.Name, p => p.CurrentValue));
            }
            // One entry per changed entity, in change-tracker order.
            return changed.Select(c => c.Audit).ToList();
        }

        /// <summary>
        /// Writes the audit entries to the branch's log database when auditing is enabled for the
        /// action.
        /// </summary>
        public void LogSaveChangesData(List<AuditDataModel> logEntries)
        {
            // Returns at once on a null or empty list, or when auditing is off, so it can be
            // called after any commit.
            if (logEntries == null || logEntries.Count == 0 || LogData == null || !LogData.IsAuditingEnabled)
                return;

            // Log rows go over a separate Dapper connection to the branch log database, outside
            // the transaction that saved the changes.
            using (var connection = SharedKernel.Global.ConnectionStringData.CreateConnection(ConnectionManager.BranchLogConnectionString))
            {
                // Given a list, Dapper runs the INSERT once per entry, binding each AuditDataModel
                // property to the parameter of the same name. No transaction wraps these inserts,
                // so a failure part way leaves the earlier rows written.
                connection.Execute(
                    "INSERT INTO [AuditData] ([TableName], [Action], [KeyValues], [OldValues], [NewValues], [ActionBy], [ActionDate], [MenuCode], [IPAddress], [WinUserName]) " +
                    "VALUES (@TableName, @Action, @KeyValues, @OldValues, @NewValues, @ActionBy, @ActionDate, @MenuCode, @IPAddress, @WinUserName)",
                    logEntries);
            }
        }

        /// <summary>
        /// Saves with no explicit transaction and no audit, whatever LogData says. SaveChanges
        /// still wraps its own statements in a transaction.
        /// </summary>
        public void SaveChanges()
        {
            _context.SaveChanges();
        }

        /// <summary>
        /// Builds the audit record for one changed entry before the save. Old values come from the
        /// database row, fetched with one query per modified or deleted entry; new values come from
        /// the entity.
        /// </summary>
        private AuditDataModel CreateAuditEntry(EntityEntry entry)
        {
            var oldValues = new Dictionary<string, object>();
            var newValues = new Dictionary<string, object>();
            // The stored row, as an entity attached without being loaded has no original values.
            var storedValues = entry.State == EntityState.Added ? null : entry.GetDatabaseValues();
            // Example: a Modified entry whose Status went from 1 to 2 gives OldValues with Status
            // 1, read from the database, and NewValues with Status 2. An Added entry has only
            // NewValues, and a Deleted one only OldValues.
            foreach (var property in entry.Properties)
            {
                // When GetDatabaseValues finds no row it returns null, and the tracked original
                // value is used instead.
                if (entry.State != EntityState.Added)
                    oldValues[property.Metadata.Name] = storedValues != null ? storedValues[property.Metadata] : property.OriginalValue;
                // Deleted entries collect no new values, so their NewValues ends up null.
                if (entry.State != EntityState.Deleted)
                    newValues[property.Metadata.Name] = property.CurrentValue;
            }
            // The table name comes from the model, or from the CLR type name for an entity mapped
            // to no table. Empty dictionaries become null, not "{}". Without LogData, ActionBy and
            // MenuCode are 0 and the client details null. ActionDate is local time, taken when the
            // entry is built, before the save.
            return new AuditDataModel
            {
                TableName = entry.Metadata.GetTableName() ?? entry.Metadata.ClrType.Name,
                Action = entry.State.ToString(),
                OldValues = oldValues.Count > 0 ? JsonSerializer.Serialize(oldValues) : null,
                NewValues = newValues.Count > 0 ? JsonSerializer.Serialize(newValues) : null,
                ActionBy = LogData?.ActionBy ?? 0,
                ActionDate = DateTime.Now,
                MenuCode = LogData?.MenuCode ?? 0,
                IPAddress = LogData?.IPAddress,
                WinUserName = LogData?.WinUserName
            };
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            // The cleanup has already run, so the runtime need not finalize this instance.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only a call with disposing true releases the context. A call with false, or a repeat
        /// call after the field was cleared, does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing || _context == null)
                return;
            // Repositories already handed out keep a reference to the disposed context. A property
            // not yet read would, after this, build its repository with a null context.
            _context.Dispose();
            _context = null;
        }

        #endregion
    }
}
