/*
 * Carries follow-status changes for tracked requests, either one at a time or as a list in a
 * wrapper. Every field is nullable.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow
{
    public class RequestTrackerUpdateDto
    {
        public int? RequestCode { get; set; }
        public int? RequestTypeCode { get; set; }
        public bool? IsMasterRequest { get; set; }
        public byte? FollowStatusCode { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
    }

    /// <summary>
    /// Items is not initialised, so it stays null until it is assigned.
    /// </summary>
    public class RequestTrackerUpdateListDto
    {
        public List<RequestTrackerUpdateDto> Items { get; set; }
    }
}
