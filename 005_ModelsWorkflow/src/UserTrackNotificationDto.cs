/*
 * Holds a user's email and mobile notification settings for one track and request type, along with
 * display names.
 */
namespace Models.Workflow
{
    public class UserTrackNotificationDto
    {
        public int UserTrackNotificationId { get; set; }
        public int TrackId { get; set; }
        public int RequestTypeId { get; set; }
        public int UserId { get; set; }
        public bool RecieveEmailNotifications { get; set; }
        public bool RecieveMobileNotifications { get; set; }
        public string TrackName { get; set; }
        public string RequestTypeName { get; set; }
    }
}
