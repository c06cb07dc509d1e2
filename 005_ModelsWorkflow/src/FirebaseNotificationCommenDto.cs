/*
 * Gathers what sending a push notification for a request needs: the request type and date, the
 * current and next users, three lists of recipient ids, employees to mail, a template code and
 * status, two mobile templates, and the request data payload.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow
{
    /// <summary>
    /// A push notification about a request: who gets it, its templates and the data sent with it.
    /// </summary>
    public class FirebaseNotificationCommenDto
    {
        public int RequestType { get; set; }
        public int NextUserId { get; set; }
        public int AddBy { get; set; }
        public int? EmployeeCode { get; set; }
        /// <summary>
        /// Nullable, so a request with no date stays null instead of taking the default DateTime.
        /// </summary>
        public DateTime? RequestDate { get; set; }
        public int CurrentUserCode { get; set; }
        public EmployeeDto CurrentEmployeeDto { get; set; }
        public int NotificationTemplateCode { get; set; }
        /// <summary>
        /// Nullable byte, so a missing template status is kept apart from a status of zero.
        /// </summary>
        public byte? TemplateStatus { get; set; }
        public List<int> UserIdz { get; set; }
        public List<int> UsersNotifAfterTrack { get; set; }
        public List<int> userIdFinal { get; set; }
        public List<EmployeeDto> MailingList { get; set; }
        public MobileNotificationTemplateDto MobileNotificationTemplate { get; set; }
        /// <summary>
        /// A second template beside MobileNotificationTemplate, so two different messages can be
        /// built from one object.
        /// </summary>
        public MobileNotificationTemplateDto MobileNotificationTemplateAfterTrack { get; set; }
        public FirebaseRequestDataDto FirebaseRequestDataDto { get; set; }
    }
}
