/*
 * Carries one request's tenant values. AppConfigService and ConnectionServiceAppService read its
 * server, database, branch, client and user fields to build paths and connection strings.
 */
namespace DAL.Workflow.ApplicationContext
{
    public class TenantContext
    {
        public string dbClientServer;
        public string DbServer { get; set; }
        public string DbName { get; set; }
        public string LogDbName { get; set; }
        /// <summary>
        /// Zero counts as unset; AppConfigService then uses the configured ClientCode.
        /// </summary>
        public int ClientCode { get; set; }
        public int BranchId { get; set; }
        public int ActionBy { get; set; }

        public bool HasWhatsAppService { get; set; }
        public string BranchConnectionString { get; set; }
        public string BranchLogConnectionString { get; set; }
        public string PayrollConnectionString { get; set; }
        public string ErpClientConnectionString { get; set; }

        public string DbClientServer { get; set; }
        public string CountryCode { get; set; }
    }
}
