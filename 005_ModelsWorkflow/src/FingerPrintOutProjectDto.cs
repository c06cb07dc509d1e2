/*
 * Carries a check-out from a project: the login id it belongs to and the time out.
 */
using System;

namespace Models.Workflow
{
    public class FingerPrintOutProjectDto
    {
        public int LogInId { get; set; }
        public DateTime CheckDateTimeOut { get; set; }
    }
}
