/*
 * Maps WF_UserTrackNotification rows. Each row holds a user's choice of email and mobile
 * notifications for one track and one request type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_UserTrackNotification")]
    public class WfUserTrackNotification
    {
        [Key]
        public int UserTrackNotificationId { get; set; }
        public int TrackId { get; set; }
        public int RequestTypeId { get; set; }
        public int UserId { get; set; }
        public bool RecieveEmailNotifications { get; set; }
        public bool RecieveMobileNotifications { get; set; }

        /// <summary>
        /// EF Core binds each navigation to the int key named in its ForeignKey attribute, so
        /// TrackId and RequestTypeId decide what loads here.
        /// </summary>
        [ForeignKey(nameof(TrackId))]
        public virtual WfTrack Track { get; set; }
        [ForeignKey(nameof(RequestTypeId))]
        public virtual WfRequestType RequestType { get; set; }
    }
}
