/*
 * Carries what is needed to send a common request email: the template, the recipients, the acting
 * user, the track and request ids, and any attachments.
 */
using System.Collections.Generic;

namespace Models.Workflow
{
    public class SendCommonMailDto
    {
        public int RequestTypeId { get; set; }
        public EmailTemplateDto EmailTemplateDto { get; set; }
        public List<EmployeeDto> lstMailAddresses { get; set; }
        public int ActionBy { get; set; }
        public int TrackCode { get; set; }
        public long RequestId { get; set; }
        public List<System.Net.Mail.Attachment> Attachments { get; set; }

    }
}
