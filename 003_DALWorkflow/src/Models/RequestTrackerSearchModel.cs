namespace DAL.Workflow.Models
{
    /// <summary>
    /// Filters of the request tracker: the user whose requests are listed, the quick search text
    /// and the detailed filters.
    /// </summary>
    public class RequestTrackerSearchModel
    {
        public bool IsQuickSearch { get; set; }
        public string SrchQuickSearch { get; set; }
        public int? SrchRequestType { get; set; }
        public int? SrchUserId { get; set; }
        public byte? SrchFollowStatus { get; set; }
        public bool DeptPending { get; set; }
        public bool DeptAccepted { get; set; }
        public bool DeptRefused { get; set; }
    }
}
