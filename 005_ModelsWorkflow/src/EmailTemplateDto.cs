/*
 * Template record holding a type code, subject, body, message template, an optional
 * SubjectAppendCode and a notification URL.
 */
namespace Models.Workflow
{
    public class EmailTemplateDto
    {
        public int EmailTemplateCode { get; set; }
        public int EmailTemplateTypeCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string MessageTemplate { get; set; }
        public int? SubjectAppendCode { get; set; }
        public string NotificationUrl { get; set; }
    }
}
