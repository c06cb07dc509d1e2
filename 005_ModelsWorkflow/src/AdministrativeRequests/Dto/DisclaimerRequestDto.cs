using System;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// The request a disclaimer (clearance) is opened for, and the track it follows.
    /// </summary>
    public class DisclaimerRequestDto
    {
        public int RequestCode { get; set; }
        public DateTime CreationDate { get; set; }
        public int DisclaimerTrackCode { get; set; }
        public int EmployeeCode { get; set; }
    }
}
