/*
 * Links a notification to one user code and records whether that user has read it, so read state
 * is kept per receiver, not per notification.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    /// <summary>
    /// One receiver of a notification (table NotificationUser).
    /// </summary>
    [Table("NotificationUser")]
    public class NotificationUser
    {
        [Key]
        public int NotificationUserCode { get; set; }
        public int NotificationCode { get; set; }
        public int UserCode { get; set; }
        public bool IsReaded { get; set; }
        [ForeignKey("NotificationCode")]
        public virtual Notification NotificationCodeNavigation { get; set; }
    }
}
