/*
 * Declares the unit-of-work contract for the workflow data layer: one disposable object that
 * exposes the repositories the workflow code reaches through it, together with the members that
 * save their changes. Every repository is a get-only property, so a caller cannot swap one on a
 * live unit. The properties are grouped by domain: academic lookup and record data, common
 * workflow records, administrative requests and their lookup types, financial, HR, client and
 * general data. The save side offers Commit, CommitTransaction and SaveChanges. CommitTransaction
 * returns the same audit entry list type that LogSaveChangesData takes, so a commit can be
 * followed by logging its entries.
 */
using DAL.Workflow.IRepositories;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.IRepositories.Academic;
using System;
using System.Collections.Generic;
using DAL.Workflow.IRepositories.RecruitRequests;
using DAL.Workflow.IRepositories.AttendanceRrequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using DAL.Workflow.IRepositories.FinancialRequests;
using Logging;
using DAL.Workflow.IRepositories.BasicData;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.General;
using DAL.Workflow.IRepositories.PurchasesRequests;
using DAL.Workflow.IRepositories.InventoryRequests;
using DAL.Workflow.IRepositories.ClientRequests;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories.SecurityAuth;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.Entities.Inventory;
using static DAL.Workflow.IRepositories.ISyncWithPayRollRepo;

namespace DAL.Workflow {
    /// <summary>
    ///  This is UnitOfWork.
    /// 
    ///  It is responbile for saving all repositories under single transactions.
    /// </summary>
    public interface IUnitOfWork : IDisposable {
        /// <summary>
        /// LogData is the only settable member of the contract, so logging context can be attached
        /// to a unit after it is created. Because the interface extends IDisposable, holders of a
        /// unit should dispose it, for example in a using block, once its work is saved.
        /// </summary>
        LogData LogData { get; set; }
        /// <summary>
        /// HelpdeskRequestRepo sits outside every region. Each property added to this interface
        /// must be implemented by every class that implements IUnitOfWork, or those classes stop
        /// compiling.
        /// </summary>
        IHelpdeskRequestRepo HelpdeskRequestRepo { get; }

        #region Academic
        /// <summary>
        /// Each academic lookup repository interface is closed over its own Academic_ entity type,
        /// so the property type alone fixes which entity the repository serves. Adding a lookup
        /// means adding the entity, the generic interface and a property here in the same pattern.
        /// </summary>
        IAcademicAgencyNatureRepo<Academic_AgencyNature> AcademicAgencyNatureRepo { get; }
        IAcademicAgencyTypeRepo<Academic_AgencyType> AcademicAgencyTypeRepo { get; }
        IAcademicAwardTypeRepo<Academic_AwardType> AcademicAwardTypeRepo { get; }
        IAcademicBeneficiaryTypeRepo<Academic_BeneficiaryType> AcademicBeneficiaryTypeRepo { get; }
        IAcademicCoExtraCurricularLocationRepo<Academic_CoExtraCurricularLocation> AcademicCoExtraCurricularLocationRepo { get; }
        IAcademicCommitteeAuthorizationRepo<Academic_CommitteeAuthorization> AcademicCommitteeAuthorizationRepo { get; }
        IAcademicCommitteeCategoryRepo<Academic_CommitteeCategory> AcademicCommitteeCategoryRepo { get; }
        IAcademicCommitteeLevelRepo<Academic_CommitteeLevel> AcademicCommitteeLevelRepo { get; }
        IAcademicCommitteeRoleRepo<Academic_CommitteeRole> AcademicCommitteeRoleRepo { get; }
        IAcademicCommitteeTypeRepo<Academic_CommitteeType> AcademicCommitteeTypeRepo { get; }
        IAcademicCourseLevelRepo<Academic_CourseLevel> AcademicCourseLevelRepo { get; }
        IAcademicCurricularActivityCategoryRepo<Academic_CurricularActivityCategory> AcademicCurricularActivityCategoryRepo { get; }
        IAcademicCurricularActivityTypeRepo<Academic_CurricularActivityType> AcademicCurricularActivityTypeRepo { get; }
        IAcademicFundStatusRepo<Academic_FundStatus> AcademicFundStatusRepo { get; }
        IAcademicInstituteRepo<Academic_Institute> AcademicInstituteRepo { get; }
        IAcademicLogisticRepo<Academic_Logistic> AcademicLogisticRepo { get; }
        IAcademicNURoleRepo<Academic_NURole> AcademicNURoleRepo { get; }
        IAcademicOnCampusLocationRepo<Academic_OnCampusLocation> AcademicOnCampusLocationRepo { get; }
        IAcademicOutcomeTypeRepo<Academic_OutComeType> AcademicOutcomeTypeRepo { get; }
        IAcademicPartnerRepo<Academic_Partener> AcademicPartnerRepo { get; }
        IAcademicPGSupervisionStatusRepo<Academic_PgsupervisionStatus> AcademicPGSupervisionStatusRepo { get; }
        IAcademicProfDevCommunityServiceStatusRepo<Academic_ProfDevCommunityServiceStatus> AcademicProfDevCommunityServiceStatusRepo { get; }
        IAcademicProfDevCommunityServiceTypeRepo<Academic_ProfDevCommunityServiceType> AcademicProfDevCommunityServiceTypeRepo { get; }
        IAcademicProjectTypeRepo<Academic_ProjectType> AcademicProjectTypeRepo { get; }
        IAcademicPublicationStatusRepo<Academic_PublicationStatus> AcademicPublicationStatusRepo { get; }
        IAcademicPublicationTypeRepo<Academic_PublicationType> AcademicPublicationTypeRepo { get; }
        IAcademicRecurrenceTypeRepo<Academic_RecurrenceType> AcademicRecurrenceTypeRepo { get; }
        IAcademicResearchProfileTypeRepo<Academic_ResearchProfileType> AcademicResearchProfileTypeRepo { get; }
        IAcademicScientificActivityTypeRepo<Academic_ScientificActivityType> AcademicScientificActivityTypeRepo { get; }
        IAcademicSemesterRepo<Academic_Semester> AcademicSemesterRepo { get; }
        IAcademicSponserRoleRepo<Academic_SponserRole> AcademicSponserRoleRepo { get; }
        IAcademicSubmissionStatusRepo<Academic_SubmissionStatus> AcademicSubmissionStatusRepo { get; }
        IAcademicThesisTypeRepo<Academic_ThesisType> AcademicThesisTypeRepo { get; }
        IAcademicRelevanceTypeRepo<Academic_RelevanceType> AcademicRelevanceTypeRepo { get; }
        IAcademicActivityTypeRepo<Academic_ActivityType> AcademicActivityTypeRepo { get; }
        IAcademicExpansionItemRepo<Academic_ExpansionItem> AcademicExpansionItemRepo { get; }
        IAcademicScopusCategoryRepo<Academic_ScopusCategory> AcademicScopusCategoryRepo { get; }
        IAcademicProgramTitleTypeRepo<Academic_ProgramTitleType> AcademicProgramTitleTypeRepo { get; }
        IAcademicSchoolTitleTypeRepo<Academic_SchoolTitleType> AcademicSchoolTitleTypeRepo { get; }
        IAcademicAuthorOrderRepo<Academic_AuthorOrder> AcademicAuthorOrderRepo { get; }

        /// <summary>
        /// Unlike the lookup repositories above, these academic repositories take no type argument,
        /// so their entity types are fixed inside each interface rather than chosen here.
        /// </summary>
        IAcademicCommitteeRepo AcademicCommitteeRepo { get; }
        IAcademicResearchProfileRepo AcademicResearchProfileRepo { get; }
        IAcademicPublicationRepo AcademicPublicationsRepo { get; }
        IAcademicScientificActivityRepo AcademicScientificActivityRepo { get; }
        IAcademicProfDevCommunityServiceRepo AcademicProfDevCommunityServiceRepo { get; }
        IAcademicAwardRepo AcademicAwardRepo { get; }
        IAcademicSponserRepo AcademicSponserRepo { get; }
        IAcademicCoExtraCurricularActivityRepo AcademicCoExtraCurricularActivityRepo { get; }
        IAcademicPGSupervisionRepo AcademicPGSupervisionRepo { get; }
        IAcademicStructInstCapBuildExpansionRepo AcademicStructInstCapBuildExpansionRepo { get; }

        #endregion

        #region Common


        /// <summary>
        /// BranchMasterRequestRepo and MasterRequestRepo are both typed over
        /// Entities.WfMasterRequest, so the same entity type is reachable through two different
        /// repository contracts on one unit. Inside namespace DAL.Workflow, the Entities. prefix
        /// resolves to DAL.Workflow.Entities.
        /// </summary>
        IBranchMasterRequestRepo<Entities.WfMasterRequest> BranchMasterRequestRepo { get; }
        IMasterRequestRepo<Entities.WfMasterRequest> MasterRequestRepo { get; }
        /// <summary>
        /// SecurityUserRepo is typed over Entities.SecurityUser. ISecurityGroupRepo later in the
        /// interface follows the same generic pattern for SecurityGroup.
        /// </summary>
        ISecurityUserRepo<Entities.SecurityUser> SecurityUserRepo { get; }

        /// <summary>
        /// TrackRepo is typed over Entities.WfTrack, the same way the employee track repositories
        /// further down are typed over their own track entities.
        /// </summary>
        ITrackRepo<Entities.WfTrack> TrackRepo { get; }
        IEmployeeRepo<Entities.Employee> EmployeeRepo { get; }
        IEmployeeDelegationRepo<Entities.EmpDelegation> EmployeeDelegationRepo { get; }
        /// <summary>
        /// The IWfCommonRepo instance is exposed under the property name WfCommenRepo, and callers
        /// reach it by that exact name.
        /// </summary>
        IWfCommonRepo WfCommenRepo { get; }
        /// <summary>
        /// FingerAreaRepo is non-generic, while its region and unit repositories on the next two
        /// lines are typed over Entities.General.FingerAreaRegion and FingerAreaUnit.
        /// </summary>
        IFingerAreaRepo FingerAreaRepo { get; }
        IFingerAreaRegionRepo<Entities.General.FingerAreaRegion> FingerAreaRegionRepo { get; }
        IFingerAreaUnitRepo<Entities.General.FingerAreaUnit> FingerAreaUnitRepo { get; }
        IFingerprintsOutsideProjectRepo FingerprintsOutsideProjectRepo { get; }
        /// <summary>
        /// The payroll sync repository is exposed under the Common region alongside the attendance
        /// change repository.
        /// </summary>
        ISyncWithPayRollRepo SyncWithPayRollRepo { get; }
        IChangeInOutAttendanceRepo ChangeInOutAttendanceRepo { get; }

        #endregion

        #region Administrative

        /// <summary>
        /// The administrative request repositories follow from here. Many request kinds come as a
        /// pair: a request repository and a matching signature repository listed next to it.
        /// </summary>
        IFollowRequestRepo FollowRequestRepo { get; }
        ITimeSheetRequestDetailRepo TimeSheetRequestDetailRepo { get; }
        IPrintBusinessCardRequestRepo PrintBusinessCardRequestRepo { get; }
        IScholarshipRequestRepo ScholarshipRequestRepo { get; }
        INewSectionDepartRequestRepo NewSectionDepartRequestRepo { get; }
        IChangeSectionDepartRequestRepo ChangeSectionDepartRequestRepo { get; }
        IScholarshipTypeRepo<Entities.BasicData.ScholarshipType> ScholarshipTypeRepo { get; }
        /// <summary>
        /// KeepingTypeRepo is typed by IkeepingTypesRepo and is a separate member from KeepingRepo,
        /// which is declared later as a generic read repository over WF_Keeping.
        /// </summary>
        IkeepingTypesRepo KeepingTypeRepo { get; }
        IMedicalInsuranceRequestRepo MedicalInsuranceRequestRepo { get; }
        IBackToWorkRequestRepo BackToWorkRequestRepo { get; }
        IIntroductionletterRequestRepo IntroductionletterRequestRepo { get; }
        INewHireRequestRepo NewHireRequestRepo { get; }
        INewHireRequestSignatureRepo NewHireRequestSignatureRepo { get; }
        IMedicalInquiryRequestRepo MedicalInquiryRequestRepo { get; }
        IReimbursementRequestRepo ReimbursementRequestRepo { get; }

        //Combined Vacation Request
        IPermissionRequestRepo PermissionRequestRepo { get; }
        /// <summary>
        /// This permission signature repository pairs with PermissionRequestRepo just above. The
        /// combined vacation, client vacation, client promotion and fingerprint signature
        /// repositories follow the same request-plus-signature layout.
        /// </summary>
        IPermissionRequestSignatureRepo PermissionRequestSignatureRepo { get; }
        ICombinedVacationRequestRepo CombinedVacationRequestRepo { get; }
        ICombinedVacationsRequestSignatureRepo CombinedVacationsRequestSignatureRepo { get; }
        IClientVacationsRequestSignatureRepo ClientVacationsRequestSignatureRepo { get; }
        IClientPromotionsRequestSignatureRepo ClientPromotionsRequestSignatureRepo { get; }
        IFingerPrintRequestRepo FingerPrintRequestRepo { get; }
        IFingerPrintRequestSignatureRepo FingerPrintRequestSignatureRepo { get; }
        ILoanRequestRepo LoanRequestRepo { get; }
        ILoanRequestSignatureRepo LoanRequestSignatureRepo { get; }
        ILoanTypeRepo LoanTypeRepo { get; }
        IOverTimeRequestRepo OverTimeRequestRepo { get; }
        IOverTimeRequestSignatureRepo OverTimeRequestSignatureRepo { get; }
        /// <summary>
        /// Overtime has three repositories: request, signature and final signature.
        /// CompensationDayOfRequest further down has the same three-part layout.
        /// </summary>
        IOverTimeRequestFinalSignatureRepo OverTimeRequestFinalSignatureRepo { get; }
        IBonusesRequestRepo BonusesRequestRepo { get; }
        IPenaltyRequestRepo PenaltyRequestRepo { get; }
        IPenaltyRequestSignaturesRepo PenaltyRequestSignaturesRepo { get; }
        IChangeEmployeeDataRequestRepo ChangeEmployeeDataRequestRepo { get; }
        IPromotionRequestRepo PromotionRequestRepo { get; }
        IPromotionRequestSignaturRepo PromotionRequestSignaturRepo { get; }
        ICompensationAllowanceTypeRepo CompensationAllowanceTypeRepo { get; }
        ICompensationDayOfRequestRepo CompensationDayOfRequestRepo { get; }
        ICompensationDayOfRequestSignatureRepo CompensationDayOfRequestSignatureRepo { get; }
        ICompensationDayOfRequestFinalSignatureRepo CompensationDayOfRequestFinalSignatureRepo { get; }
        IMaintenancesRequestRepo MaintenancesRequestRepo { get; }
        IVehicleRequestRepo VehicleRequestRepo { get; }
        ITargetRequestRepo TargetRequestRepo { get; }
        IGeneralRequestRepo GeneralRequestRepo { get; }
        IResignationRequestRepo ResignationRequestRepo { get; }
        IResignationRequestSignatureRepo ResignationRequestSignatureRepo { get; }
        IResidenceRequestRepo ResidenceRequestRepo { get; }
        ITransferRequestFromDepartmentRepo TransferRequestFromDepartmentRepo { get; }
        IFinancialPaymentHrRequestRepo FinancialPaymentHrRequestRepo { get; }
        IFinancialPaymentRequestRepo FinancialPaymentRequestRepo { get; }
        IFingerAreaEmployeeRequestRepo FingerAreaEmployeeRequestRepo { get; }
        IAirTicketRequestRepo AirTicketRequestRepo { get; }
        IAirTicketRequestSignatureRepo AirTicketRequestSignatureRepo { get; }
        /// <summary>
        /// The air ticket group has three members: request, signature and offer repositories.
        /// </summary>
        IAirTicketOfferRepo AirTicketOfferRepo { get; }
        IOverTimeSymphonyRequestRepo OverTimeSymphonyRequestRepo { get; }
        IOverTimeSymphonyRequestSignatureRepo OverTimeSymphonyRequestSignatureRepo { get; }
        INotificationRepo NotificationRepo { get; }
        IChangeDayOffRequestRepo ChangeDayOffRequestRepo { get; }
        IChangeDayOffRequestSignatureRepo ChangeDayOffRequestSignatureRepo { get; }
        IEmployeeDelegationRequestRepo EmployeeDelegationRequestRepo { get; }
        ISocialCareRequestRepo SocialCareRequestRepo { get; }
        ITaskForceRequestRepo TaskForceRequestRepo { get; }
        IPositionTasksRepo PositionTasksRepo { get; }
        IMonthlyEffectsRequestRepo MonthlyEffectsRequestRepo { get; }
        IStoreTransactionRequestRepo StoreTransactionRequestRepo { get; }
        IManpowerBudgetRequestRepo ManpowerBudgetRequestRepo { get; }
        ISalaryAdvanceRequestRepo SalaryAdvanceRequestRepo { get; }

        /// <summary>
        /// This block holds the type and lookup repositories that the administrative requests above
        /// are classified by, such as overtime, resignation, residence, vacation and penalty types.
        /// </summary>
        IOverTimeTypeRepo OverTimeTypeRepo { get; }
        IGeneralRequestTypeRepo GeneralRequestTypeRepo { get; }
        IResignationReasonRepo ResignationReasonRepo { get; }
        IDisclaimerRequestSignatureRepo DisclaimerRequestSignatureRepo { get; }
        IResidenceTypeRepo ResidenceTypeRepo { get; }
        ITypeResidencyFeeRepo TypeResidencyFeeRepo { get; }
        IFinancialPaymentTypeRepo FinancialPaymentTypeRepo { get; }
        ICostCenterRepo CostCenterRepo { get; }
        ISocialCareTypeRepo SocialCareTypeRepo { get; }
        IGeneralRequestTypeCategoryRepo GeneralRequestTypeCategoryRepo { get; }
        IVehicleTypeRepo VehicleTypeRepo { get; }
        IDirectionRepo DirectionRepo { get; }
        IMaintenanceTypeRepo MaintenanceTypeRepo { get; }
        IMonthlyEffectTypeRepo MonthlyEffectTypeRepo { get; }
        ILetterTypeRepo LetterTypeRepo { get; }
        ILetterAuthorityRepo LetterAuthorityRepo { get; }
        IMissionPlaceRepo MissionPlaceRepo { get; }
        IOverTimeEventTypeRepo OverTimeEventTypeRepo { get; }
        IFingerPrintTypeRepo FingerPrintTypeRepo { get; }
        IPenaltyTypeRepo PenaltyTypeRepo { get; }
        ITimePermissionsTypeRepo TimePermissionsTypeRepo { get; }
        /// <summary>
        /// WfEmployeeTrackRepo and OtherEmployeeTrackRepo are generic over their own track
        /// entities, WfEmployeeTrack and WfOtherEmployeeTrack, in the same way TrackRepo is typed
        /// over WfTrack.
        /// </summary>
        IWfEmployeeTrackRepo<Entities.WfEmployeeTrack> WfEmployeeTrackRepo { get; }
        IOtherEmployeeTrackRepo<WfOtherEmployeeTrack> OtherEmployeeTrackRepo { get; }

        IVacationTypeRepo VacationTypeRepo { get; }
        IDocumentsTypesRepo DocumentsTypesRepo { get; }
        IContractRepo ContractRepo { get; }
        IProjectContractRepo ProjectContractRepo { get; }
        /// <summary>
        /// IGenericReadRepository takes only the entity type, for CurrenciesRate here and
        /// WF_Keeping on the next line. The IGenericAuditRepository and IGenericRepository members
        /// take a second type argument, which is int in every use in this interface.
        /// </summary>
        IGenericReadRepository<CurrenciesRate> CurrenciesRateRepo { get; }
        IGenericReadRepository<WF_Keeping> KeepingRepo { get; }
        IPositionConditionRepo PositionConditionRepo { get; }
        IReplacementEmployeeRepo ReplacementEmployeeRepo { get; }
        ISecurityGroupRepo<SecurityGroup> SecurityGroupRepo { get; }

        /// <summary>
        /// WifiNetwork, DisclaimerCondition, HealthCertificateType and News go through the shared
        /// IGenericAuditRepository with an int second argument instead of having dedicated
        /// interfaces.
        /// </summary>
        IGenericAuditRepository<WifiNetwork, int> WifiNetworkRepo { get; }
        IGenericAuditRepository<DisclaimerCondition, int> DisclaimerConditionRepo { get; }
        IOnboardingChecklistTypeRepo OnboardingChecklistTypeRepo { get; }
        INewHireOnboardingChecklistRepo NewHireOnboardingChecklistRepo { get; }
        IEmploymentStatusTypesRepo EmploymentStatusTypesRepo { get; }
        IGenericAuditRepository<HealthCertificateType, int> HealthCertificateTypeRepo { get; }
        IGenericAuditRepository<News, int> NewsRepo { get; }

        #endregion Administrative

        #region Financial

        /// <summary>
        /// The financial region holds only the purchases request repository and the consolidated
        /// purchases request repository.
        /// </summary>
        IPurchasesRequestRepo PurchasesRequestRepo { get; }
        IConslidatedPurchasesRequestRepo ConslidatedPurchasesRequestRepo { get; }

        #endregion

        #region HR
        /// <summary>
        /// The HR region pairs new employee requests with a signature repository, as the
        /// administrative requests do. The other HR request kinds expose a single repository each.
        /// </summary>
        INewEmployeesRequestRepo NewEmployeesRequestRepo { get; }
        INewEmployeesRequestSignatureRepo NewEmployeesRequestSignatureRepo { get; }
        INewJobRequestRepo NewJobRequestRepo { get; }
        /// <summary>
        /// JobOfferRequestRepo is the only HR repository here whose interface is closed over an
        /// entity type, JobOfferRequest.
        /// </summary>
        IJobOfferRequestRepo<JobOfferRequest> JobOfferRequestRepo { get; }
        IAssignmentRequestRepo AssignmentRequestRepo { get; }

        IRenewContractRequestRepo RenewContractRequestRepo { get; }

        IHousingEmployeeRequestRepo HousingEmployeeRequestRepo { get; }

        ICasualRequestRepo CasualRequestRepo { get; }
        ICasualRequestSignatureRepo CasualRequestSignatureRepo { get; }
        IHireCandidateRequestRepo HireCandidateRequestRepo { get; }
        IRehireEmployeeRequestRepo RehireEmployeeRequestRepo { get; }
        ITrainingCourseRequestRepo TrainingCourseRequestRepo { get; }
        IHealthCertificateRequestRepo HealthCertificateRequestRepo { get; }

        #endregion

        /// <summary>
        /// The budget and bonus type repositories sit between the HR and client regions, outside
        /// any region.
        /// </summary>
        IBudgetRepo BudgetRepo { get; }
        IBonusTypeRepo BonusTypeRepo { get; }

        /// <summary>
        /// RequestTypeRepo, RequestTypeClosingExceptionRepo and BasisConfigurationRepo are likewise
        /// outside any region.
        /// </summary>
        IRequestTypeRepo RequestTypeRepo { get; }
        IRequestTypeClosingExceptionRepo RequestTypeClosingExceptionRepo { get; }
        IBasisConfigurationRepo BasisConfigurationRepo { get; }
        /// <summary>
        /// HealthCardRepo uses the plain IGenericRepository with an int second argument, which is
        /// the same generic shape as the disclaimer and mobile theme repositories further down.
        /// </summary>
        IGenericRepository<HealthCard, int> HealthCardRepo { get; }
        #region Client

        /// <summary>
        /// Client master requests have their own repository typed over WfClientMasterRequest,
        /// separate from the two repositories typed over WfMasterRequest in the Common region.
        /// </summary>
        IClientMasterRequestRepo<Entities.WfClientMasterRequest> ClientMasterRequestRepo { get; }


        IClientTransferRequestRepo ClientTransferRequestRepo { get; }

        IClientTaskForceRequestRepo ClientTaskForceRequestRepo { get; }

        #endregion Client

        #region Start General Repo

        /// <summary>
        /// The general region mixes fingerprint project data, circular decisions, employee rule
        /// filters, notifications, tasks and configuration repositories.
        /// </summary>
        IFingerAreaProjectRepo FingerAreaProjectRepo { get; }
        ICircularsDecisionTypeRepo CircularsDecisionTypeRepo { get; }
        ICircularsDecisionRepo CircularsDecisionRepo { get; }
        IFingerPrintInOutProjectRepo FingerPrintInOutProjectRepo { get; }
        IEmployeeRuleFilterRepo EmployeeRuleFilterRepo { get; }
        IEmployeeRuleFilterDetailRepo EmployeeRuleFilterDetailRepo { get; }
        IGeneralTypeRepo GeneralTypeRepo { get; }
        IEmailNotificationRepo EmailNotificationRepo { get; }
        IUserTypeRepository<UserType> UserTypeRepo { get; }
        /// <summary>
        /// UsersTrackNotification is typed over WfUserTrackNotification. Unlike most members, its
        /// property name carries no Repo suffix, so callers use the name as it stands.
        /// </summary>
        IUsersTrackNotificationRepo<WfUserTrackNotification> UsersTrackNotification { get; }
        IVacationPlanRepo VacationPlanRepo { get; }

        ISyncLogExceptionRepo SyncLogExceptionRepo { get; }
        IReplacementOrganizationStructureRepo ReplacementOrganizationStructureRepo { get; }
        ICategoryTaskRepo CategoryTaskRepo { get; }
        ITaskRepo TaskRepo { get; }
        ITaskFileRepo TaskFileRepo { get; }
        IGenericAuditRepository<ClientCountry, int> ClientCountryRepo { get; }
        ICountryConfigrationRepo CountryConfigrationRepo { get; }
        /// <summary>
        /// UserTypeDisclaimerCondition, DisclaimerSignatureCondition and MobileTheme use the plain
        /// generic repository, while ClientCountry and BlockedPassword use the audit variant.
        /// Swapping one for the other changes the property's type for every caller.
        /// </summary>
        IGenericRepository<UserTypeDisclaimerCondition, int> UserTypeDisclaimerConditionRepo { get; }
        IGenericRepository<DisclaimerSignatureCondition, int> DisclaimerSignatureConditionRepo { get; }
        IGenericRepository<MobileTheme, int> MobileThemeRepo { get; }
        IGenericAuditRepository<BlockedPassword, int> BlockedPasswordRepo { get; }

        /// <summary>
        /// The request tracker, config parameter and mobile app version repositories close the
        /// general region. Every member above is a get-only property.
        /// </summary>
        IRequestTrackerRepo RequestTrackerRepo { get; }
        IConfigParametersRepo ConfigParametersRepo { get; }
        IMobileAppVersionRepo MobileAppVersionRepo { get; }
        #endregion  End General Repo  

        /// <summary>
        /// Commit, CommitTransaction and SaveChanges are the three save members. They differ in
        /// what they give back: an int, a list of audit entries, or nothing.
        /// </summary>
        int Commit();
        /// <summary>
        /// CommitTransaction returns a List&lt;AuditDataModel&gt;, the same type LogSaveChangesData
        /// accepts. A caller that needs the audit trail of a save uses this member rather than
        /// Commit or SaveChanges.
        /// </summary>
        List<AuditDataModel> CommitTransaction();
        /// <summary>
        /// LogSaveChangesData takes the entry list returned by CommitTransaction. Because saving
        /// and logging are separate calls, a caller can commit first and then log the entries, for
        /// example after setting LogData on the unit.
        /// </summary>
        void LogSaveChangesData(List<AuditDataModel> logEntries);
        /// <summary>
        /// SaveChanges returns nothing, so a caller that needs a result from the save uses Commit
        /// or CommitTransaction instead.
        /// </summary>
        void SaveChanges();

    }
}
