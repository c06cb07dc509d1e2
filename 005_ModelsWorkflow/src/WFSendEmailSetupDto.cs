/*
 * Per-request-type settings for automatic approval, reminder hours and copy recipients at two
 * levels, FLevel and UpLevel. Most recipient and hour settings appear twice, as a string and as a
 * list of ints. The class does not keep the two forms in step, so a reader gets whichever form the
 * writer filled.
 */
namespace Models.Workflow
{
    public class WFSendEmailSetupDto
    {
        public int? SendEmailSetupCode { get; set; }
        public int RequestTypeId { get; set; }
        public bool AutoApprovalRequest { get; set; }
        public int? AutoApprovalDaysCount { get; set; }
        public string FLevelHoursRepeatReminder { get; set; }
        public System.Collections.Generic.List<int> HoursRepeat { get; set; }
        /// <summary>
        /// Doubles, so fractional hours such as 1.5 are kept.
        /// </summary>
        public double FLevelFromHourCount { get; set; }
        public double FLevelToHourCount { get; set; }
        public string FLevelCC { get; set; }
        public System.Collections.Generic.List<int> FLevelCCs { get; set; }
        public string FLevelBcc { get; set; }
        public System.Collections.Generic.List<int> FLevelBccs { get; set; }
        public double ToUpLevelUserAfterHourCount { get; set; }
        public int ToUpLevelUserTypeCode { get; set; }
        public string UpLevelCC { get; set; }
        public System.Collections.Generic.List<int> UpLevelCCs { get; set; }
        public string UpLevelBcc { get; set; }
        public System.Collections.Generic.List<int> UpLevelBccs { get; set; }
    }
}
