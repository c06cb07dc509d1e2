/*
 * An EF Core context for the workflow database whose connection is settled per instance and whose
 * model is built from an assembly scan. Dependency injection passes the options and a
 * TenantContext. On first use EF Core calls OnConfiguring, which may replace the connection with
 * one drawn from the tenant values or from ConnectionManager. OnModelCreating then registers every
 * entity class of the DAL.Workflow.Entities namespaces and applies the assembly's configuration
 * classes. EF Core caches the built model per context type, so the scan runs once per process
 * while OnConfiguring runs for every instance.
 */
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Entities.General;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.ApplicationContext
{
    /// <summary>
    /// The branch database: one DbSet for each entity, the DbConfiguration classes applied.
    /// </summary>
    public class WorkflowContext : DbContext
    {
        /// <summary>
        /// Null when the one-argument constructor built this context; OnConfiguring reads null as
        /// an instruction to leave the options untouched.
        /// </summary>
        private readonly TenantContext _tenant;

        /// <summary>
        /// Leaves _tenant null, so OnConfiguring returns at once and the context uses whatever
        /// provider and connection the options carry. A caller that builds the context this way
        /// must put both into the options.
        /// </summary>
        public WorkflowContext(DbContextOptions<WorkflowContext> options) : base(options)
        {
        }

        /// <summary>
        /// The context of a request (or of a scope of the scheduled job), which picks its branch
        /// database in OnConfiguring.
        /// </summary>
        [Microsoft.Extensions.DependencyInjection.ActivatorUtilitiesConstructor]
        public WorkflowContext(DbContextOptions<WorkflowContext> options, TenantContext tenant) : base(options)
        {
            // The attribute above makes ActivatorUtilities pick this constructor over the
            // one-argument one. The tenant is only stored here and is read later in OnConfiguring,
            // so its values at the context's first use, not at construction, decide the
            // connection.
            _tenant = tenant;
        }

        #region DbSets
        // DbSets: one line per entity, kept in name order.
        public virtual DbSet<Academic_ActivityType> Academic_ActivityTypes { get; set; }
        public virtual DbSet<Academic_AgencyNature> Academic_AgencyNatures { get; set; }
        public virtual DbSet<Academic_AgencyType> Academic_AgencyTypes { get; set; }
        public virtual DbSet<Academic_AuthorOrder> Academic_AuthorOrders { get; set; }
        public virtual DbSet<Academic_Award> Academic_Awards { get; set; }
        public virtual DbSet<Academic_AwardType> Academic_AwardTypes { get; set; }
        public virtual DbSet<Academic_BeneficiaryType> Academic_BeneficiaryTypes { get; set; }
        public virtual DbSet<Academic_CoExtraCurricularActivity> Academic_CoExtraCurricularActivities { get; set; }
        public virtual DbSet<Academic_CoExtraCurricularLocation> Academic_CoExtraCurricularLocations { get; set; }
        public virtual DbSet<Academic_Semester> Academic_Semesters { get; set; }
        public virtual DbSet<Academic_SponserRole> Academic_SponserRoles { get; set; }
        public virtual DbSet<Academic_Sponser> Academic_Sponsers { get; set; }
        public virtual DbSet<Academic_StructInstCapBuildExpansion> Academic_StructInstCapBuildExpansions { get; set; }
        public virtual DbSet<Academic_SubmissionStatus> Academic_SubmissionStatuses { get; set; }
        public virtual DbSet<Academic_ThesisType> Academic_ThesisTypes { get; set; }
        public virtual DbSet<Academic_TrackType> Academic_TrackTypes { get; set; }
        /// <summary>
        /// By EF Core convention the table takes the DbSet property's name unless a configuration
        /// says otherwise, so Basis maps to a Bases table by default.
        /// </summary>
        public virtual DbSet<Basis> Bases { get; set; }
        public virtual DbSet<BlockedPassword> BlockedPasswords { get; set; }
        public virtual DbSet<BonusesRequest> BonusesRequests { get; set; }
        public virtual DbSet<BonusTypePenalty> BonusTypePenalties { get; set; }
        public virtual DbSet<BonusType> BonusTypes { get; set; }
        public virtual DbSet<CategoryTask> CategoryTasks { get; set; }
        public virtual DbSet<ClientCountry> ClientCountries { get; set; }
        public virtual DbSet<CombinedVacationRequest> CombinedVacationRequests { get; set; }
        public virtual DbSet<CombinedVacationRequestSignature> CombinedVacationRequestSignatures { get; set; }
        public virtual DbSet<CompensationRequestForADayOfRestSignature> CompensationRequestForADayOfRestSignatures { get; set; }
        public virtual DbSet<CompensationRequestFinalDayRestSignature> CompensationRequestFinalDayRestSignatures { get; set; }
        /// <summary>
        /// The AdministrativeRequests types need their full namespace because no using imports it;
        /// the RecruitRequests and BasicData types here would resolve without it.
        /// </summary>
        public virtual DbSet<DAL.Workflow.Entities.AdministrativeRequests.WF_AirTicketRequest> WF_AirTicketRequests { get; set; }
        public virtual DbSet<DAL.Workflow.Entities.AdministrativeRequests.WF_AirTicketRequestSignature> WF_AirTicketRequestSignatures { get; set; }
        public virtual DbSet<DAL.Workflow.Entities.AdministrativeRequests.OverTimeSymphonyRequestSignature> OverTimeSymphonyRequestSignatures { get; set; }
        public virtual DbSet<DAL.Workflow.Entities.RecruitRequests.NewEmployeesRequestSignature> NewEmployeesRequestSignatures { get; set; }
        public virtual DbSet<DAL.Workflow.Entities.RecruitRequests.NewEmployeesRequest> NewEmployeesRequests { get; set; }
        public virtual DbSet<DAL.Workflow.Entities.RecruitRequests.NewEmployeesRequestEmploymentStatusHistory> NewEmployeesRequestEmploymentStatusHistories { get; set; }
        public virtual DbSet<DAL.Workflow.Entities.BasicData.PositionCondition> PositionConditions { get; set; }
        public virtual DbSet<DAL.Workflow.Entities.BasicData.RequestTypeClosingException> RequestTypeClosingExceptions { get; set; }
        public virtual DbSet<CompensationDayOfRequest> CompensationDayOfRequests { get; set; }
        public virtual DbSet<ConfigParameter> ConfigParameters { get; set; }
        public virtual DbSet<CostCenter> CostCenters { get; set; }
        public virtual DbSet<CountryConfigrationDetail> CountryConfigrationDetails { get; set; }
        public virtual DbSet<CountryConfigration> CountryConfigrations { get; set; }
        public virtual DbSet<Course> Courses { get; set; }
        public virtual DbSet<CurrenciesRate> CurrenciesRates { get; set; }
        public virtual DbSet<DisclaimerCondition> DisclaimerConditions { get; set; }
        public virtual DbSet<DisclaimerSignatureCondition> DisclaimerSignatureConditions { get; set; }
        public virtual DbSet<EmpDelegationDetail> EmpDelegationDetails { get; set; }
        public virtual DbSet<EmpDelegation> EmpDelegations { get; set; }
        public virtual DbSet<EmpDelegationSection> EmpDelegationSections { get; set; }
        public virtual DbSet<Employee> Employees { get; set; }
        public virtual DbSet<EmployeesExtend> EmployeesExtends { get; set; }
        public virtual DbSet<FinancialPaymentHrRequestDetail> FinancialPaymentHrRequestDetails { get; set; }
        public virtual DbSet<FinancialPaymentHrRequest> FinancialPaymentHrRequests { get; set; }
        public virtual DbSet<FinancialPaymentType> FinancialPaymentTypes { get; set; }
        public virtual DbSet<FingerAreaEmployee> FingerAreaEmployees { get; set; }
        public virtual DbSet<FingerAreaPoint> FingerAreaPoints { get; set; }
        public virtual DbSet<FingerAreaProjectDetail> FingerAreaProjectDetails { get; set; }
        public virtual DbSet<FingerAreaProject> FingerAreaProjects { get; set; }
        public virtual DbSet<FingerAreaRegionPoint> FingerAreaRegionPoints { get; set; }
        public virtual DbSet<FingerAreaRegion> FingerAreaRegions { get; set; }
        public virtual DbSet<FingerArea> FingerAreas { get; set; }
        public virtual DbSet<FingerAreaUnit> FingerAreaUnits { get; set; }
        public virtual DbSet<FingerPrintRequest> FingerPrintRequests { get; set; }
        public virtual DbSet<FingerPrintRequestAreaUnit> FingerPrintRequestAreaUnits { get; set; }
        public virtual DbSet<FingerPrintRequestPositionTask> FingerPrintRequestPositionTasks { get; set; }
        public virtual DbSet<FingerPrintRequestSignature> FingerPrintRequestSignatures { get; set; }
        public virtual DbSet<FingerPrintType> FingerPrintTypes { get; set; }
        public virtual DbSet<HealthCard> HealthCards { get; set; }
        public virtual DbSet<HealthCertificateType> HealthCertificateTypes { get; set; }
        public virtual DbSet<JobOfferRequest> JobOfferRequests { get; set; }
        /// <summary>
        /// The property and the type share the name Levels, which C# allows; the default table name
        /// follows the property.
        /// </summary>
        public virtual DbSet<Levels> Levels { get; set; }
        public virtual DbSet<MasterRequestsSignatureFile> MasterRequestsSignatureFiles { get; set; }
        public virtual DbSet<MobileTheme> MobileThemes { get; set; }
        public virtual DbSet<MobileToken> MobileTokens { get; set; }
        public virtual DbSet<News> News { get; set; }
        public virtual DbSet<Notification> Notifications { get; set; }
        public virtual DbSet<NotificationUser> NotificationUsers { get; set; }
        public virtual DbSet<PenaltiesList> PenaltiesLists { get; set; }
        public virtual DbSet<PenaltyCategories> PenaltyCategories { get; set; }
        public virtual DbSet<PermissionRequest> PermissionRequests { get; set; }
        public virtual DbSet<PermissionRequestSignature> PermissionRequestSignatures { get; set; }
        public virtual DbSet<Position> Positions { get; set; }
        public virtual DbSet<ReplacementOrganizationStructure> ReplacementOrganizationStructures { get; set; }
        public virtual DbSet<ScholarshipType> ScholarshipTypes { get; set; }
        public virtual DbSet<Section> Sections { get; set; }
        public virtual DbSet<SyncLogException> SyncLogExceptions { get; set; }
        public virtual DbSet<SecurityGroup> SecurityGroups { get; set; }
        public virtual DbSet<SecurityUser> SecurityUsers { get; set; }
        public virtual DbSet<SecurityUserGroup> SecurityUserGroups { get; set; }
        public virtual DbSet<SecurityGroupPrivilege> SecurityGroupPrivileges { get; set; }
        public virtual DbSet<MobileNotificationTemplate> MobileNotificationTemplates { get; set; }
        public virtual DbSet<SubContractGroup> SubContractGroups { get; set; }
        public virtual DbSet<TaskFile> TaskFiles { get; set; }
        /// <summary>
        /// The qualifier is looked up from the enclosing namespace outward and resolves to
        /// DAL.Workflow.Entities.General.Task, which makes clear which Task the set holds.
        /// </summary>
        public virtual DbSet<Entities.General.Task> Tasks { get; set; }
        public virtual DbSet<TimePermissionsKind> TimePermissionsKinds { get; set; }
        public virtual DbSet<TimePermissionsType> TimePermissionsTypes { get; set; }
        public virtual DbSet<UserTypeDisclaimerCondition> UserTypeDisclaimerConditions { get; set; }
        public virtual DbSet<UserType> UserTypes { get; set; }
        /// <summary>
        /// The property name differs from the type WF_ChangeDayoffRequest, so by convention the
        /// table is ChangeDayoffRequests, not the type name, unless a configuration maps it
        /// elsewhere.
        /// </summary>
        public virtual DbSet<WF_ChangeDayoffRequest> ChangeDayoffRequests { get; set; }
        public virtual DbSet<WF_ChangeDayoffRequestSignature> ChangeDayoffRequestSignatures { get; set; }
        public virtual DbSet<WF_Keeping> WF_Keepings { get; set; }
        public virtual DbSet<WF_NewHireRequest> WF_NewHireRequests { get; set; }
        public virtual DbSet<WfClientMasterRequest> WfClientMasterRequests { get; set; }
        public virtual DbSet<WfClientMasterRequestsFile> WfClientMasterRequestsFiles { get; set; }
        public virtual DbSet<WfClientMasterRequestsSignature> WfClientMasterRequestsSignatures { get; set; }
        public virtual DbSet<WfEmailNotification> WfEmailNotifications { get; set; }
        public virtual DbSet<WfEmailTemplate> WfEmailTemplates { get; set; }
        public virtual DbSet<WfEmployeeTrack> WfEmployeeTracks { get; set; }
        public virtual DbSet<WfMasterRequest> WfMasterRequests { get; set; }
        public virtual DbSet<WfMasterRequestsCondition> WfMasterRequestsConditions { get; set; }
        public virtual DbSet<WfMasterRequestsFile> WfMasterRequestsFiles { get; set; }
        public virtual DbSet<WfMasterRequestsSignature> WfMasterRequestsSignatures { get; set; }
        public virtual DbSet<WfOtherEmployeeTrack> WfOtherEmployeeTracks { get; set; }
        public virtual DbSet<WfRequestStatus> WfRequestStatuses { get; set; }
        public virtual DbSet<WFRequestTypeGroup> WFRequestTypeGroups { get; set; }
        public virtual DbSet<WfRequestType> WfRequestTypes { get; set; }
        public virtual DbSet<WFSendEmailSetup> WFSendEmailSetups { get; set; }
        public virtual DbSet<WfTrackMaxDay> WfTrackMaxDays { get; set; }
        public virtual DbSet<WfTrack> WfTracks { get; set; }
        public virtual DbSet<WfTrackGeneralType> WfTrackGeneralTypes { get; set; }
        public virtual DbSet<WfUserTrackNotification> WfUserTrackNotifications { get; set; }
        public virtual DbSet<WfVacationPlan> WfVacationPlans { get; set; }
        public virtual DbSet<WifiNetwork> WifiNetworks { get; set; }
        public virtual DbSet<WorkFlowMobileAppVersion> WorkFlowMobileAppVersions { get; set; }
        /// <summary>
        /// RequestsFile and LoanRequest have the same names, and come from the same imported
        /// namespaces, as the types that the loan contract's AddLoanRequestsFiles and
        /// SaveLoanRequestSignatures take.
        /// </summary>
        public virtual DbSet<RequestsFile> RequestsFiles { get; set; }
        public virtual DbSet<LoanRequest> LoanRequests { get; set; }
        public virtual DbSet<LoanRequestSignature> LoanRequestSignatures { get; set; }
        public virtual DbSet<LoanRequestSplitDetail> LoanRequestSplitDetails { get; set; }
        public virtual DbSet<LoanType> LoanTypes { get; set; }
        public virtual DbSet<LoanTypeDetials> LoanTypeDetials { get; set; }
        public virtual DbSet<LoanTypeSplit> LoanTypeSplits { get; set; }
        public virtual DbSet<PromotionRequest> PromotionRequests { get; set; }
        public virtual DbSet<PromotionRequestSignature> PromotionRequestSignatures { get; set; }
        public virtual DbSet<PromotionReason> PromotionReasons { get; set; }
        public virtual DbSet<WF_CasualRequest> WF_CasualRequests { get; set; }
        public virtual DbSet<WF_CasualRequestSignature> WF_CasualRequestSignatures { get; set; }
        public virtual DbSet<WF_NewHireRequestSignature> WF_NewHireRequestSignatures { get; set; }
        public virtual DbSet<WfTrackDetail> WfTrackDetails { get; set; }
        public virtual DbSet<WFRequestTypeSubContractGroup> WFRequestTypeSubContractGroups { get; set; }
        /// <summary>
        /// Entities.AdministrativeRequests resolves through DAL.Workflow, the parent of the
        /// enclosing namespace, to DAL.Workflow.Entities.AdministrativeRequests.
        /// </summary>
        public virtual DbSet<Entities.AdministrativeRequests.VehiclesRequest> VehiclesRequests { get; set; }
        public virtual DbSet<Entities.AdministrativeRequests.TransferRequest> TransferRequests { get; set; }
        public virtual DbSet<Entities.AdministrativeRequests.SocialCareRequest> SocialCareRequests { get; set; }
        public virtual DbSet<Entities.BasicData.SocialCareTypeLevel> SocialCareTypeLevels { get; set; }
        public virtual DbSet<RenewContractRequest> RenewContractRequests { get; set; }
        public virtual DbSet<NewJobRequest> NewJobRequests { get; set; }
        public virtual DbSet<HousingEmployeeRequest> HousingEmployeeRequests { get; set; }
        public virtual DbSet<WfManpowerBudgetRequest> WfManpowerBudgetRequests { get; set; }
        public virtual DbSet<FingerAreaEmployeeRequest> FingerAreaEmployeeRequests { get; set; }
        public virtual DbSet<TimeSheetRequestDetail> TimeSheetRequestDetails { get; set; }
        public virtual DbSet<MonthlyEffectsRequest> MonthlyEffectsRequests { get; set; }
        public virtual DbSet<MonthlyEffectsHistory> MonthlyEffectsHistories { get; set; }
        public virtual DbSet<MonthlyEffectType> MonthlyEffectTypes { get; set; }
        public virtual DbSet<HealthCertificateRequest> HealthCertificateRequests { get; set; }
        /// <summary>
        /// Helpdesk, PurchasesRequests and Inventory are not imported, so these entries carry their
        /// sub-namespace. Each lies under DAL.Workflow.Entities, so the model scan would find these
        /// types even without the DbSet.
        /// </summary>
        public virtual DbSet<Entities.Helpdesk.HelpdeskRequest> HelpdeskRequests { get; set; }
        public virtual DbSet<Entities.PurchasesRequests.PurchasesRequest> PurchasesRequests { get; set; }
        public virtual DbSet<Entities.PurchasesRequests.PurchasesRequestDetail> PurchasesRequestDetails { get; set; }
        public virtual DbSet<Entities.PurchasesRequests.ConslidatedPurchasesRequest> ConslidatedPurchasesRequests { get; set; }
        public virtual DbSet<Entities.Inventory.StoreTransactionRequest> StoreTransactionRequests { get; set; }
        public virtual DbSet<Entities.Inventory.StoreTransactionRequestsDetail> StoreTransactionRequestsDetails { get; set; }
        public virtual DbSet<Entities.Helpdesk.AppModule> AppModules { get; set; }
        public virtual DbSet<DAL.Workflow.Entities.AdministrativeRequests.PenaltyRequest> PenaltyRequests { get; set; }
        public virtual DbSet<DAL.Workflow.Entities.AdministrativeRequests.PenaltyRequestSignature> PenaltyRequestSignatures { get; set; }
        public virtual DbSet<DAL.Workflow.Entities.AdministrativeRequests.ResignationRequest> ResignationRequests { get; set; }
        public virtual DbSet<DAL.Workflow.Entities.AdministrativeRequests.ResignationRequestSignature> ResignationRequestSignatures { get; set; }
        public virtual DbSet<DAL.Workflow.Entities.AdministrativeRequests.FollowRequest> FollowRequests { get; set; }
        public virtual DbSet<DAL.Workflow.Entities.AdministrativeRequests.OverTimeRequestSignature> OverTimeRequestSignatures { get; set; }
        public virtual DbSet<DAL.Workflow.Entities.AdministrativeRequests.DisclaimerRequestSignature> DisclaimerRequestSignatures { get; set; }
        public virtual DbSet<RequestSignaturesFile> RequestSignaturesFiles { get; set; }
        public virtual DbSet<KeepingType> KeepingTypes { get; set; }
        public virtual DbSet<DocumentsType> DocumentsTypes { get; set; }
        public virtual DbSet<Contract> Contracts { get; set; }
        public virtual DbSet<ProjectContract> ProjectContracts { get; set; }
        public virtual DbSet<CircularsDecisionType> CircularsDecisionTypes { get; set; }
        public virtual DbSet<EmployeeRuleFilter> EmployeeRuleFilters { get; set; }
        public virtual DbSet<EmployeeRuleFilterDetail> EmployeeRuleFilterDetails { get; set; }
        public virtual DbSet<NewHireOnboardingChecklist> NewHireOnboardingChecklists { get; set; }
        public virtual DbSet<CircularsDecision> CircularsDecisions { get; set; }
        /// <summary>
        /// Adding an entity needs no line here, because the scan picks it up. A line here gives it
        /// a typed property and a table name based on that property.
        /// </summary>
        public virtual DbSet<CircularsDecisionEmployee> CircularsDecisionEmployees { get; set; }
        #endregion

        /// <summary>
        /// A request that names its branch database (the dbServer and dbName headers, which
        /// Startup's middleware puts in TenantContext) works on it, a request that names none on
        /// the default branch the options were built with. Outside a request (TenantContext not
        /// filled by the middleware) the branch is the one the code set in ConnectionManager, as
        /// the scheduled job does for each branch.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Without a tenant there are no values to choose a database from, so the provider from
            // the options stands.
            if (_tenant == null)
                return;
            // Stays null in the one case where no branch is picked: DbServer and DbName are not
            // both set while DbClientServer is set.
            string connectionString = null;
            // Both values must be non-empty. For example, DbServer "S1" with DbName "Hr" calls
            // GetConnectionString(null, "S1", "Hr"), while "S1" with an empty DbName falls through
            // to the next test.
            if (!string.IsNullOrEmpty(_tenant.DbServer) && !string.IsNullOrEmpty(_tenant.DbName))
                connectionString = SharedKernel.Global.ConnectionStringData.GetConnectionString(null, _tenant.DbServer, _tenant.DbName);
            else if (string.IsNullOrEmpty(_tenant.DbClientServer))
                connectionString = ConnectionManager.BranchConnectionString;
            // A null or empty value, for instance an unset BranchConnectionString, keeps the
            // connection the options were built with rather than configuring an empty one.
            if (string.IsNullOrEmpty(connectionString))
                return;
            // The provider follows the global IsSqlite flag, not the tenant. Only SQL Server is
            // given a migrations assembly, so with SQLite EF Core looks for migrations in this
            // context's own assembly.
            if (SharedKernel.Global.ConnectionStringData.IsSqlite)
                optionsBuilder.UseSqlite(connectionString);
            else
                optionsBuilder.UseSqlServer(connectionString, x => x.MigrationsAssembly("Migrations.Workflow"));
        }

        /// <summary>
        /// The scan keeps non-abstract, non-nested classes whose own declaration lacks [NotMapped]
        /// (inherited attributes are not checked) and whose namespace is DAL.Workflow.Entities or
        /// starts with "DAL.Workflow.Entities.", plus UserType wherever it lives. The trailing dot
        /// matters: DAL.Workflow.EntitiesOld fails both tests. A type in the global namespace has a
        /// null Namespace, so the ?. yields null, which is not true. Every class kept must have a
        /// key EF Core can find, or be configured otherwise, or building the model throws. A type
        /// registered without a DbSet gets a table named after its class.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Every entity class is in the model, also those reached only through Set<T>().
            foreach (var type in typeof(WorkflowContext).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.IsNested
                && t.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.Schema.NotMappedAttribute), false).Length == 0
                && (t.Namespace == "DAL.Workflow.Entities" || t.Namespace?.StartsWith("DAL.Workflow.Entities.") == true || t == typeof(UserType))))
                modelBuilder.Entity(type);
            // Applies every IEntityTypeConfiguration<T> class in this assembly that has a
            // parameterless constructor. It runs after the registrations above, so its settings
            // refine entity types already in the model.
            modelBuilder.ApplyConfigurationsFromAssembly(typeof(WorkflowContext).Assembly);
            // Called last; the base DbContext method adds nothing to the model.
            base.OnModelCreating(modelBuilder);
        }
    }
}
