using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    /// <summary>
    /// A push notification text of a notification type, per request type (null: general).
    /// </summary>
    [Table("MobileNotificationTemplates")]
    public class MobileNotificationTemplate
    {
        [Key]
        public int MobileNotificationTemplateCode { get; set; }
        public int NotificationTemplateCode { get; set; }
        public int? RequestTypeCode { get; set; }
        public int? SubTypeCode { get; set; }
        public string Title { get; set; }
        public string Arabic_Title { get; set; }
        public string Body { get; set; }
        public string Arabic_Body { get; set; }
    }
}
