namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// Filters of the job offer request list; a null filter matches all.
    /// </summary>
    public class JobOfferRequestSearch
    {
        public int? JobOfferCode { get; set; }
        public int? RecruitJobCode { get; set; }
        public int? ForeignerUserCode { get; set; }
    }
}
