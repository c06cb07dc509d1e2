/*
 * Holds email settings for each request type: auto-approval and its day count, hour thresholds for
 * first-level reminders and for escalation to an upper-level user type, and CC and BCC lists for
 * each level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_SendEmailSetup")]
    public class WFSendEmailSetup
    {
        [Key]
        public int SendEmailSetupCode { get; set; }
        public int RequestTypeId { get; set; }
        public bool AutoApprovalRequest { get; set; }
        /// <summary>
        /// AutoApprovalDaysCount is nullable, so code that reads it must handle null even when
        /// AutoApprovalRequest is true.
        /// </summary>
        public int? AutoApprovalDaysCount { get; set; }
        public int ToUpLevelUserTypeCode { get; set; }
        public double ToUpLevelUserAfterHourCount { get; set; }
        public double FLevelFromHourCount { get; set; }
        public double FLevelToHourCount { get; set; }
        public string FLevelHoursRepeatReminder { get; set; }
        public string FLevelBcc { get; set; }
        public string FLevelCC { get; set; }
        public string UpLevelBcc { get; set; }
        public string UpLevelCC { get; set; }
    }
}
