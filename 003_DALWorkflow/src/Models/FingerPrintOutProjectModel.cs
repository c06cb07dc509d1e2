using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// The check-out that closes the check-in LogInId.
    /// </summary>
    public class FingerPrintOutProjectModel
    {
        public int LogInId { get; set; }
        public DateTime CheckDateTimeOut { get; set; }
    }
}
