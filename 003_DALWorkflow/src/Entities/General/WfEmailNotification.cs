/*
 * Holds one email notification row for a request type. It carries a pending count, the receiver,
 * the optional employee it is pending on, CC and BCC lists, request codes, and the notification
 * and send dates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.General
{
    public class WfEmailNotification
    {
        [Key]
        public int EmailNotificationCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int PendingCount { get; set; }
        public int SendToUserCode { get; set; }
        public int? PendingOnEmployeeCode { get; set; }
        public string BccUsers { get; set; }
        public string CcUsers { get; set; }
        public DateTime NotificationDate { get; set; }
        /// <summary>
        /// RequestCodes, CcUsers and BccUsers are single text columns, so any list in them is
        /// packed into a string.
        /// </summary>
        public string RequestCodes { get; set; }
        public DateTime? SendEmailDate { get; set; }
        public int SendToLevel { get; set; }
        public bool PendingForSent { get; set; }
    }
}
