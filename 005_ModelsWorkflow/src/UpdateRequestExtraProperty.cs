/*
 * WfMasterRequestsSignatureDto carries one instance, so a signing step can send changed detail
 * values along with its approval. Members are grouped by a request-type prefix. Every value is
 * optional except AddEmployeeToFingerArea, a plain bool that reads false when unset.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow
{
    /// <summary>
    /// Values an approver may change on the request's details while signing; each request type
    /// reads only its own members.
    /// </summary>
    public class UpdateRequestExtraProperty
    {
        /// <summary>
        /// Decimal here, while SocialCareRequestCost is a double. Moving an amount between them
        /// needs an explicit cast and may lose exactness.
        /// </summary>
        public decimal? VehicleRequestVehicleCost { get; set; }
        public int? RenewContractRequestRenewContractCode { get; set; }
        /// <summary>
        /// The from and to dates are separate nullable values, so either may arrive without the
        /// other.
        /// </summary>
        public DateTime? RenewContractRequestRenewContractFromDate { get; set; }
        public DateTime? RenewContractRequestRenewContractToDate { get; set; }
        public string NewJobRequestSectionCode { get; set; }
        public string HousingEmployeeRequestBuildingCode { get; set; }
        public string HousingEmployeeRequestRoomStaffTypeCode { get; set; }
        public string HousingEmployeeRequestRoomNumber { get; set; }
        public string TransferRequestCostCenter { get; set; }
        public string PositionTaskCode { get; set; }
        public int? ProjectCode { get; set; }
        public string UnitCode { get; set; }
        public bool AddEmployeeToFingerArea { get; set; }
        public double? SocialCareRequestCost { get; set; }
        public UpdateMonthlyEffectReqPropertyDto UpdateMonthlyEffectReqProperty { get; set; }
        /// <summary>
        /// Starts null, not empty.
        /// </summary>
        public List<TimeSheetRequestDetailReqPropertyDto> TimeSheetRequestDetailReqProperty { get; set; }
        public UpdateHealthCertificateRequestPropertyDto UpdateHealthCertificateRequestProperty { get; set; }
    }
}
