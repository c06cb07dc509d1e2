/*
 * Carries the inputs for signature notification emails. It holds the request and track ids, the
 * next user's track, three email templates (the base template, the one after the track, and the
 * one being sent), the approval result, the signature comment, whether a final step exists, and
 * any attachments.
 */
using System.Collections.Generic;

namespace Models.Workflow
{
    public class SignatureMailDto
    {
        public int NextUserTrackCode { get; set; }
        public int UserId { get; set; }
        public long RequestId { get; set; }
        public EmailTemplateDto emailTemplate { get; set; }
        public EmailTemplateDto emailTemplateAfterTrack { get; set; }

        public EmailTemplateDto sendingEmailTemplate { get; set; }
        public int RequestTypeId { get; set; }
        public int DepartmentApproval { get; set; }
        public int TrackCode { get; set; }
        public int? EmployeeId { get; set; }
        public int RequestCreatedBy { get; set; }
        /// <summary>
        /// Approved is an int, not a bool.
        /// </summary>
        public int Approved { get; set; }
        public string SignatureComment { get; set; }
        public bool IsHaveFinal { get; set; }
        public List<System.Net.Mail.Attachment> Attachments { get; set; }

    }
}
