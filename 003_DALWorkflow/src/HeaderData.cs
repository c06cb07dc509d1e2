namespace DAL.Workflow
{
    /// <summary>
    /// Builds the log data of a request from its headers.
    /// </summary>
    public static class HeaderData
    {
        public static LogData CreateLogData(string ip, int actionBy, int menuCode, string winUserName, bool isAuditingEnabled)
        {
            return new LogData
            {
                IPAddress = ip,
                ActionBy = actionBy,
                MenuCode = menuCode,
                WinUserName = winUserName,
                IsAuditingEnabled = isAuditingEnabled
            };
        }

        /// <summary>
        /// Log data of a signature the scheduled job approves automatically on behalf of the
        /// signer: no request, so no IP address or Windows user, and no data auditing.
        /// </summary>
        public static LogData CreateAutoApproveRequestLogData(int userId, int menuCode)
        {
            return new LogData
            {
                ActionBy = userId,
                MenuCode = menuCode,
                IsAuditingEnabled = false
            };
        }

        /// <summary>
        /// Mail context of a call made by the system itself (no signed-in user, so no general
        /// password).
        /// </summary>
        public static SendMailData SendMailData(bool isSendMail)
        {
            return new SendMailData { IsSendMail = isSendMail };
        }

        /// <summary>
        /// Mail context of a user's request: whether to mail, and whether the user signed in with
        /// the general password (mail then goes to the alternate address).
        /// </summary>
        public static SendMailData SendMailData(bool isSendMail, bool isGeneralPassword)
        {
            return new SendMailData { IsSendMail = isSendMail, IsGeneralPassword = isGeneralPassword };
        }
    }
}
