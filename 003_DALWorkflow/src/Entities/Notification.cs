/*
 * Holds one notification: its type, the entity code it concerns, subject, body, link and creation
 * data, with one NotificationUser row per receiver.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("Notification")]
    public class Notification
    {
        [Key]
        public int NotificationCode { get; set; }
        public int NotificationTypeCode { get; set; }
        public int EntityCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string NotificationUrl { get; set; }
        /// <summary>
        /// Pairs with NotificationUser.NotificationCodeNavigation, so both sides describe one
        /// relationship joined on NotificationCode.
        /// </summary>
        [InverseProperty("NotificationCodeNavigation")]
        public virtual ICollection<NotificationUser> NotificationUsers { get; set; } = new HashSet<NotificationUser>();
    }
}
