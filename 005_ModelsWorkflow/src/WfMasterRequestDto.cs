/*
 * Central shape of a workflow request. It holds the master members shared by every request type,
 * its signatures, one nullable detail member per request type, and a few academic members. Many
 * detail types link back to this class, and so do the signatures, so a fully loaded object graph
 * can contain cycles. The class holds no logic, so the code that fills and reads it decides which
 * detail member is set for a given RequestTypeCode.
 */
namespace Models.Workflow
{
    public class WfMasterRequestDto
    {
        #region Master request
        /// <summary>
        /// Nullable, unlike the plain int MasterRequestCode on the detail and signature DTOs.
        /// </summary>
        public int? MasterRequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int TrackCode { get; set; }
        public int? EmployeeCode { get; set; }
        /// <summary>
        /// RequestDate may be null, while CreationDate is a plain DateTime that reads
        /// DateTime.MinValue when never set.
        /// </summary>
        public System.DateTime? RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        public System.DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// Byte codes, so each holds 0 to 255; their meanings are not defined in this class.
        /// </summary>
        public byte DepartmentApproval { get; set; }
        public byte MainType { get; set; }
        public bool IsFromMobile { get; set; }
        public bool IsApplyDuplicate { get; set; }
        public int? ForeignerUserCode { get; set; }
        public SecurityUserDto CreatedByNavigation { get; set; }
        /// <summary>
        /// Starts null, not empty. Each item's MasterRequestCodeNavigation points back to a
        /// WfMasterRequestDto.
        /// </summary>
        public System.Collections.Generic.List<WfMasterRequestsSignatureDto> WfMasterRequestsSignatures { get; set; }
        #endregion
        #region Request details
        /// <summary>
        /// Same type as this class, so parent chains can be any length, and a request that is
        /// reachable from its own parent loops.
        /// </summary>
        public WfMasterRequestDto ParentRequestNavigation { get; set; }
        /// <summary>
        /// Each detail member is nullable and independent of the others. Nothing ties it to
        /// RequestTypeCode, so readers test for null before use.
        /// </summary>
        public AdministrativeRequests.Dto.WfIntroductionletterRequestOutPutDto IntroductionletterRequest { get; set; }
        public GeneralRequests.Dto.WfGeneralsRequestOutPutDto GeneralsRequestNavigations { get; set; }
        public AdministrativeRequests.Dto.WfVehiclesRequestOutPutDto VehiclesRequestNavigations { get; set; }
        public AdministrativeRequests.Dto.WfMaintenancesRequestOutPutDto MaintenancesRequestNavigations { get; set; }
        public AdministrativeRequests.Dto.EmployeeDelegationRequestDto EmployeeDelegationRequestNavigations { get; set; }
        public AdministrativeRequests.Dto.WfBackToWorkRequestOutPutDto BackToWorkRequest { get; set; }
        /// <summary>
        /// One of three list-valued detail members, with TimeSheetRequestDetail and
        /// TrainingCourseRequestNavigation; all three start null.
        /// </summary>
        public System.Collections.Generic.List<AdministrativeRequests.Dto.WfChangeEmployeeDataRequestOutPutDto> ChangeEmployeeDataRequest { get; set; }
        public AdministrativeRequests.Dto.WfMedicalInquiryRequestOutPutDto MedicalInquiryRequest { get; set; }
        public AdministrativeRequests.Dto.WfPrintBusinessCardRequestOutPutDto PrintBusinessCardRequest { get; set; }
        public AdministrativeRequests.Dto.WfResidenceRequestOutPutDto ResidenceRequestNavigations { get; set; }
        public FinancialRequests.Dto.WfBonusesRequestOutPutDto BonusesRequestNavigations { get; set; }
        public FinancialRequests.Dto.WfFinancialPaymentHrRequestOutPutDto FinancialPaymentHrRequestNavigations { get; set; }
        public FinancialRequests.Dto.WfFinancialPaymentRequestOutPutDto FinancialPaymentRequestNavigations { get; set; }
        /// <summary>
        /// Links back through MasterRequestsCodeNavigation, with an s. The rehire and
        /// health-certificate details use MasterRequestCodeNavigation instead.
        /// </summary>
        public RecruitRequests.Dto.WfNewJobRequestOutPutDto NewJobRequestNavigations { get; set; }
        public AdministrativeRequests.Dto.WfTransferRequestOutPutDto TransferRequestNavigations { get; set; }
        public RecruitRequests.Dto.WfAssignmentRequestOutPutDto AssignmentRequestNavigations { get; set; }
        public RecruitRequests.Dto.WfRenewContractRequestOutPutDto RenewContractRequestNavigations { get; set; }
        public RecruitRequests.Dto.WfHousingEmployeeRequestOutPutDto HousingEmployeeRequestNavigations { get; set; }
        public FinancialRequests.Dto.WfSocialCareRequestOutPutDto SocialCareRequestNavigations { get; set; }
        public AdministrativeRequests.Dto.WfTaskForceRequestOutPutDto TaskForceRequestNavigations { get; set; }
        public FinancialRequests.Dto.WfMonthlyEffectsRequestOutPutDto MonthlyEffectsRequestNavigations { get; set; }
        /// <summary>
        /// Links back through WFMasterRequestsCodeNavigation, whose spelling differs again.
        /// </summary>
        public RecruitRequests.Dto.WfHireCandidateRequestOutPutDto WF_HireCandidateRequest { get; set; }
        public FinancialRequests.Dto.WfReimbursementRequestOutPutDto ReimbursementRequest { get; set; }
        public RecruitRequests.Dto.WfManpowerBudgetRequestOutPutDto WF_ManpowerBudgetRequestNavigations { get; set; }
        public System.Collections.Generic.List<FinancialRequests.Dto.WfTimeSheetRequestDetailOutPutDto> TimeSheetRequestDetail { get; set; }
        public FinancialRequests.Dto.WfSalaryAdvanceRequestOutPutDto SalaryAdvanceRequestNavigations { get; set; }
        public RecruitRequests.Dto.JobOfferRequestDto JobOfferRequest { get; set; }
        public RecruitRequests.Dto.WfRehireEmployeeRequestOutPutDto WF_RehireEmployeeRequestNavigation { get; set; }
        public System.Collections.Generic.List<WfTrainingCourseRequestOutPutDto> TrainingCourseRequestNavigation { get; set; }
        public WfHealthCertificateRequestOutPutDto HealthCertificateRequestNavigations { get; set; }
        public Helpdesk.WfHelpdeskRequestOutPutDto HelpdeskRequestNavigation { get; set; }
        public AttendanceRequests.Dto.FingerAreaEmployeeRequestOutPutDto FingerAreaEmployeeRequestNavigations { get; set; }
        public PurchasesRequests.Dto.PurchasesRequestDto PurchasesRequestNavigations { get; set; }
        public PurchasesRequests.Dto.ConslidatedPurchasesRequestDto ConslidatedPurchasesRequestNavigations { get; set; }
        public InventoryRequests.Dto.StoreTransactionRequestDto StoreTransactionRequestNavigations { get; set; }
        #endregion
        #region Academic
        /// <summary>
        /// Academic members are all optional: nullable ints, and reference types that start null.
        /// </summary>
        public int? TrackTypeCode { get; set; }
        public int? SubContractGroupCode { get; set; }
        public int? AssignmentCode { get; set; }
        public AcademicAwardDto AcademicAward { get; set; }
        public AcademicCoExtraCurricularActivityDto AcademicCoExtraCurricularActivity { get; set; }
        public AcademicSponserDto AcademicSponser { get; set; }
        public AcademicStructInstCapBuildExpansionDto AcademicStructInstCapBuildExpansion { get; set; }
        #endregion
    }
}
