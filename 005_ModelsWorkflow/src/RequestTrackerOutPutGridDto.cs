/*
 * Holds one row of the request tracker grid. Each row carries request identity, dates, display
 * status text and follow-status codes.
 */
using System;

namespace Models.Workflow
{
  public  class RequestTrackerOutPutGridDto
    {
        public int RequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string RequestTypeName { get; set; }
        public DateTime RequestDate { get; set; }
        public DateTime CreationDate { get; set; }
        public string RequestStatus { get; set; }
        public string Notes { get; set; }
        public string FollowStatus { get; set; }
        /// <summary>
        /// Numeric code stored next to the FollowStatus display text.
        /// </summary>
        public byte FollowStatusCode { get; set; }
        public byte DepartmentApproval { get; set; }
        public int RequestTypeCode { get; set; }
        /// <summary>
        /// Nullable, so a row can leave the master-request kind unknown.
        /// </summary>
        public bool? IsMasterRequest { get; set; }
        public string EmployeeName { get; set; }

    }
}
