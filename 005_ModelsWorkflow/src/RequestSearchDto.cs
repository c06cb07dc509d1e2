/*
 * Holds the search criteria for workflow requests, extending the quick-search fields inherited
 * from QuickSearchDto. Most filters are nullable so that an unset value can be told apart from a
 * real zero or date. The bool flags default to false, and they come in groups for department, HR,
 * final-department and signature outcomes (pending, accepted, refused). Date filters mostly come
 * in From/To pairs. The class has no behaviour; whatever builds the query reads these values.
 */
using SharedKernel.Global.Dto;
using System;
using System.Collections.Generic;

namespace Models.Workflow
{
    public class RequestSearchDto : QuickSearchDto
    {
        /// <summary>
        /// Not nullable, so an unset value arrives as 0 rather than null.
        /// </summary>
        public int SrchMasterRequestCode { get; set; }
        public int? SrchEmployeeId { get; set; }
        public int? SrchMasterRequestNo { get; set; }
        public int? SrchBranchId { get; set; }
        public int? SrchUserId { get; set; }
        public int? SrchRequestType { get; set; }
        /// <summary>
        /// This pair bounds the creation date, while the FromRequestDate/ToRequestDate pair bounds
        /// the request date. The two pairs are independent.
        /// </summary>
        public DateTime? FromCreationDate { get; set; }
        public DateTime? ToCreationDate { get; set; }
        public DateTime? FromRequestDate { get; set; }
        public DateTime? ToRequestDate { get; set; }
        public byte? SrchMainType { get; set; }
        public byte? SrcVacationCode { get; set; }
        /// <summary>
        /// These three flags are plain bools, so an unset flag and an explicit false look the same.
        /// </summary>
        public bool DeptPending { get; set; }
        public bool DeptAccepted { get; set; }

        public bool DeptRefused { get; set; }

        public string SrchSection { get; set; }
        public DateTime? SrchRequestFromDate { get; set; }
        public DateTime? SrchRequestToDate { get; set; }
        public string SrchDepartment { get; set; }
        public string SrchDivision { get; set; }
        public string SrchPosition { get; set; }
        public int? SrchEventType { get; set; }
        public string srchEventName { get; set; }
        public bool CanDisplayAllRequests { get; set; }
        public DateTime? SrchFromDate { get; set; }
        public DateTime? SrchToDate { get; set; }
        public DateTime? SrchContractExpireDate { get; set; }
        /// <summary>
        /// The new-contract and old-contract end dates each have their own From/To pair, separate
        /// from SrchContractExpireDate.
        /// </summary>
        public DateTime? SrchNewContractFromEndDate { get; set; }
        public DateTime? SrchNewContractToEndDate { get; set; }
        public DateTime? SrchOldContractFromEndDate { get; set; }
        public DateTime? SrchOldContractToEndDate { get; set; }
        public byte? SrchRequestStatus { get; set; }
        public bool SignaturePendingHaveOldSignature { get; set; }
        public bool HRPending { get; set; }
        public bool HRAccepted { get; set; }
        public bool HRRefused { get; set; }
        public byte? SrchAirTicketRequired { get; set; }
        public int? SrcGeneralTypeCode { get; set; }
        public bool SignaturePending { get; set; }
        public bool SignatureAccepted { get; set; }
        public bool SignatureRefused { get; set; }
        public DateTime? SrchSignatureFromDate { get; set; }
        public DateTime? SrchSignatureToDate { get; set; }
        public int? srchCostCenterCode { get; set; }
        public int? SrchResidenceType { get; set; }
        public byte? IsDocumented { get; set; }
        public bool IsFromAppraisal { get; set; }
        public bool SchIsUsed { get; set; }
        public int? SrcOvertimeEffectCode { get; set; }
        public bool FinalDeptPending { get; set; }
        public bool FinalDeptAccepted { get; set; }

        public bool FinalDeptRefused { get; set; }
        public byte? SrchSalaryAdvanceRequired { get; set; }
        public string SrchOrg5 { get; set; }
        public string SrchOrg6 { get; set; }
        public bool IsMobile { get; set; }
        public bool IsMissionRequest { get; set; }
        /// <summary>
        /// A string, unlike the bool status flags around it.
        /// </summary>
        public string IsFinal { get; set; }
        public int? EmployeeCode { get; set; }
        /// <summary>
        /// Holds several vacation codes of the same nullable byte type as SrcVacationCode.
        /// SrchDivisionList does the same for SrchDivision.
        /// </summary>
        public List<byte?> SrcVacationCodeList { get; set; }
        public List<string> SrchDivisionList { get; set; }
        public int? CurrentUserEmployeeCode { get; set; }
        public int? SrchGeneralRequestTypeCode { get; set; }
        public int? SrchGeneralRequestTypeCategoryCode { get; set; }
        public int? SrchEmploymentStatus { get; set; }
        public bool EmploymentStatusNotClosed { get; set; }
        public int? SrchCreatedByUserCode { get; set; }
        /// <summary>
        /// Not nullable, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime SrchActionDate { get; set; }
    }
}
