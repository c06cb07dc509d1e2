/*
 * Holds the event dates, location, attendee count, creation date, type and approval bytes and
 * cancel flag shown for each casual request; EventDateTo may be null.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A row of the casual request search grid.
    /// </summary>
    public class CasualRequestGridDto
    {
        public int CasualRequestCode { get; set; }
        public System.DateTime EventDateFrom { get; set; }
        public System.DateTime? EventDateTo { get; set; }
        public string EventLocation { get; set; }
        public int AttendeesCount { get; set; }
        public System.DateTime CreationDate { get; set; }
        public byte MainType { get; set; }
        public byte DepartmentApproval { get; set; }
        public bool Canceled { get; set; }
    }
}
