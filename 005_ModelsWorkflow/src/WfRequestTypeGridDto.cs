/*
 * Grid row for a request type. It repeats the sender mail settings also found on
 * WfRequestsSettingsGridDto and WfRequestTypeEmailTestDto, and adds several flags.
 */
namespace Models.Workflow
{
    public class WfRequestTypeGridDto
    {
        public int RequestTypeId { get; set; }
        public string RequestTypeName { get; set; }
        public string SenderHostName { get; set; }
        public string SenderFrom { get; set; }
        public string SenderPassword { get; set; }
        public string SenderUserName { get; set; }
        public string SenderName { get; set; }
        public bool SendEmailNotification { get; set; }
        public int SenderPort { get; set; }
        public bool IsEnableSSL { get; set; }
        /// <summary>
        /// Nullable ints, so null and 0 are distinct values; their units are not fixed here.
        /// </summary>
        public int? SubmitAfterRequestDate { get; set; }
        public int? SubmitBeforRequestDate { get; set; }
        public bool IsUsed { get; set; }
        public int? RequsetPrint { get; set; }
        public bool IsMobile { get; set; }
        public bool CanDelegation { get; set; }
        public bool FromEmployees { get; set; }
        public bool FromUsers { get; set; }
        public bool IsArchive { get; set; }
    }
}
