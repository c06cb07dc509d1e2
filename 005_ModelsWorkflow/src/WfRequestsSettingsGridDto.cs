/*
 * Grid row of request-type settings: the sender mail settings, notification switches, whether
 * approval and refusal comments are mandatory, and two nullable submit numbers.
 */
namespace Models.Workflow
{
    public class WfRequestsSettingsGridDto
    {
        public int RequestTypeId { get; set; }
        public string RequestTypeName { get; set; }
        public string SenderHostName { get; set; }
        public string SenderFrom { get; set; }
        public string SenderPassword { get; set; }
        public string SenderUserName { get; set; }
        public string SenderName { get; set; }
        public int SenderPort { get; set; }
        public bool IsEnableSSL { get; set; }
        public bool SendEmailNotification { get; set; }
        public int? RequsetPrint { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
        public bool AsyncWhatsAppMessage { get; set; }
        /// <summary>
        /// Same names and nullable int types as on WfRequestTypeGridDto, so values copy across
        /// directly.
        /// </summary>
        public int? SubmitAfterRequestDate { get; set; }
        public int? SubmitBeforRequestDate { get; set; }
    }
}
