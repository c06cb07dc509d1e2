namespace DAL.Workflow
{
    /// <summary>
    /// Who did an action, from where and under which menu, and whether its data changes are
    /// audited.
    /// </summary>
    public class LogData
    {
        public string IPAddress { get; set; }
        public int ActionBy { get; set; }
        public int MenuCode { get; set; }
        public string WinUserName { get; set; }
        public bool IsAuditingEnabled { get; set; }
    }
}
