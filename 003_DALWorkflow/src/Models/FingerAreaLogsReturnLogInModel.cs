/*
 * A finger-area log as returned for a login: the login id, a nullable logout id, the optional
 * project code and the check time.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class FingerAreaLogsReturnLogInModel
    {
        public int FingerAreaLogId { get; set; }
        public int LoginId { get; set; }
        public int? LogoutId { get; set; }
        public int? FingerAreaProjectsCode { get; set; }
        public DateTime CheckDateTime { get; set; }
    }
}
