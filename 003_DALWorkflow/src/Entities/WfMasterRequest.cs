/*
 * Maps the shared request row in WF_MasterRequests: type, employee, dates as DateTime and as text,
 * approval and follow status, creator and modifier, track, and cancellation. Each specific request
 * kind is an optional single navigation off this row. Signatures, time sheet details and training
 * courses are collections. CancelRequestNumber makes the table refer to itself, and several
 * nullable fields hold work item and helpdesk data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_MasterRequests")]
    public class WfMasterRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int? RequestStatusId { get; set; }
        public int? EmployeeCode { get; set; }
        /// <summary>
        /// EmployeeCode is nullable, so a request with no employee leaves EmployeeCodeNavigation
        /// null.
        /// </summary>
        [ForeignKey(nameof(EmployeeCode))]
        public virtual Employee EmployeeCodeNavigation { get; set; }
        public DateTime? RequestDate { get; set; }
        public byte? FollowStatusCode { get; set; }
        /// <summary>
        /// DepartmentApproval is a byte because it references WfRequestStatus.RequestStatusId, a
        /// byte key assigned by code rather than generated.
        /// </summary>
        public byte DepartmentApproval { get; set; }
        public byte MainType { get; set; }
        public string Notes { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        /// <summary>
        /// The Hijri date fields are plain text kept beside the DateTime columns. Nothing in the
        /// entity keeps them in step, so code that changes a date must set both.
        /// </summary>
        public string ModificationDateHijri { get; set; }
        public int TrackCode { get; set; }
        public string RequestDateHijri { get; set; }
        public string CreationDateHijri { get; set; }
        public bool Canceled { get; set; }
        public int? CancelRequestNumber { get; set; }
        /// <summary>
        /// When CancelRequestNumber holds a code, ParentRequestNavigation loads the WfMasterRequest
        /// with that key; when it is null, the navigation is null.
        /// </summary>
        [ForeignKey(nameof(CancelRequestNumber))]
        public virtual WfMasterRequest ParentRequestNavigation { get; set; }
        public bool IsFromMobile { get; set; }
        [ForeignKey(nameof(TrackCode))]
        public virtual WfTrack TrackCodeNavigation { get; set; }
        /// <summary>
        /// The type-specific navigations carry no ForeignKey attribute, so the context's
        /// conventions or configuration decide which side holds the key. Each one is null when not
        /// loaded or not present.
        /// </summary>
        public virtual FinancialRequests.BonusesRequest BonusesRequestNavigations { get; set; }
        public virtual AdministrativeRequests.EmployeeDelegationRequest EmployeeDelegationRequestNavigations { get; set; }
        public virtual FinancialRequests.FinancialPaymentHrRequest FinancialPaymentHrRequestNavigations { get; set; }
        public virtual Academic.Academic_Award AcademicAward { get; set; }
        public virtual Academic.Academic_CoExtraCurricularActivity AcademicCoExtraCurricularActivity { get; set; }
        public virtual Academic.Academic_Sponser AcademicSponser { get; set; }
        public virtual Academic.Academic_StructInstCapBuildExpansion AcademicStructInstCapBuildExpansion { get; set; }
        /// <summary>
        /// These fields are all nullable, so a request without this data stores nulls rather than
        /// defaults.
        /// </summary>
        public int? WorkItemId { get; set; }
        public int? HelpdeskStatusCode { get; set; }
        public string AzureDevOpsUrl { get; set; }
        public string CustomerComment { get; set; }
        public DateTime? WorkItemSyncedAt { get; set; }
        public string CostCenter { get; set; }
        /// <summary>
        /// This WfRequestStatus navigation follows DepartmentApproval, not RequestStatusId, which
        /// has no navigation of its own.
        /// </summary>
        [ForeignKey(nameof(DepartmentApproval))]
        public virtual WfRequestStatus WfRequestStatus { get; set; }
        public virtual AdministrativeRequests.VehiclesRequest VehiclesRequestNavigations { get; set; }
        public virtual AdministrativeRequests.TransferRequest TransferRequestNavigations { get; set; }
        public virtual AdministrativeRequests.SocialCareRequest SocialCareRequestNavigations { get; set; }
        public virtual RecruitRequests.RenewContractRequest RenewContractRequestNavigations { get; set; }
        public virtual RecruitRequests.NewJobRequest NewJobRequestNavigations { get; set; }
        public virtual RecruitRequests.HousingEmployeeRequest HousingEmployeeRequestNavigations { get; set; }
        public virtual RecruitRequests.WfManpowerBudgetRequest WF_ManpowerBudgetRequestNavigations { get; set; }
        public virtual RecruitRequests.AssignmentRequest AssignmentRequestNavigations { get; set; }
        public virtual RecruitRequests.HireCandidateRequest WF_HireCandidateRequest { get; set; }
        public virtual RecruitRequests.JobOfferRequest JobOfferRequest { get; set; }
        public virtual RecruitRequests.RehireEmployeeRequest WF_RehireEmployeeRequestNavigation { get; set; }
        public virtual AttendanceRequests.FingerAreaEmployeeRequest FingerAreaEmployeeRequestNavigations { get; set; }
        public virtual FinancialRequests.MonthlyEffectsRequest MonthlyEffectsRequestNavigations { get; set; }
        public virtual HealthCertificateRequest HealthCertificateRequestNavigations { get; set; }
        public virtual Helpdesk.HelpdeskRequest HelpdeskRequestNavigation { get; set; }
        public virtual PurchasesRequests.PurchasesRequest PurchasesRequestNavigations { get; set; }
        public virtual PurchasesRequests.ConslidatedPurchasesRequest ConslidatedPurchasesRequestNavigations { get; set; }
        public virtual Inventory.StoreTransactionRequest StoreTransactionRequestNavigations { get; set; }
        /// <summary>
        /// The collections start as empty HashSets, so children can be added to a new request
        /// before it is saved.
        /// </summary>
        public virtual ICollection<AttendanceRequests.TimeSheetRequestDetail> TimeSheetRequestDetail { get; set; } = new HashSet<AttendanceRequests.TimeSheetRequestDetail>();
        public virtual ICollection<WfMasterRequestsSignature> WfMasterRequestsSignatures { get; set; } = new HashSet<WfMasterRequestsSignature>();
        public virtual ICollection<TrainingCourseRequest> TrainingCourseRequestNavigation { get; set; } = new HashSet<TrainingCourseRequest>();
        /// <summary>
        /// ForeignerUserCode is a nullable int with no navigation declared.
        /// </summary>
        public int? ForeignerUserCode { get; set; }
    }
}
