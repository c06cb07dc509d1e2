/*
 * Returns one project login log: its login id, an optional logout id, an optional project code and
 * the check time.
 */
using System;

namespace Models.Workflow
{
    public class FingerAreaLogsReturnLogInDto
    {
        public int FingerAreaLogId { get; set; }
        public int LoginId { get; set; }
        public int? LogoutId { get; set; }
        public int? FingerAreaProjectsCode { get; set; }
        public DateTime CheckDateTime { get; set; }
    }
}
