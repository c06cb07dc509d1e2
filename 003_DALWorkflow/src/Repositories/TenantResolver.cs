/*
 * Looks up branch rows and one branch setting in the client registry database.
 * GetErpClientConnection builds that connection from the tenant's client server, then the tenant's
 * server, then configuration. The Async methods run their queries synchronously and return tasks
 * that have already completed.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using DALTATO.Dapper;
using SharedKernel.Global;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Reads the client's branches from the registry database (DALTATO.ERP_Client).
    /// </summary>
    public class TenantResolver : ITenantResolver
    {
        private readonly TenantContext _tenant;
        private readonly IConfiguration _configuration;

        public TenantResolver(TenantContext tenant, IConfiguration configuration)
        {
            _tenant = tenant;
            _configuration = configuration;
        }

        public Task<BranchModel> GetBranchAsync(int branchId)
        {
            // Null when no branch has the id.
            return Task.FromResult(DapperDataLayer.Query<BranchModel>(GetErpClientConnection(),
                "SELECT * FROM Branches WHERE BranchId=@BranchId",
                new Dictionary<string, object> { { "BranchId", branchId } }).FirstOrDefault());
        }

        public Task<List<BranchModel>> GetBranchLstAsync(int clientCode)
        {
            // Only branches with IsVisible=1 are returned. The list is empty when the client has
            // none.
            return Task.FromResult(DapperDataLayer.Query<BranchModel>(GetErpClientConnection(),
                "SELECT * FROM Branches WHERE ClientCode=@ClientCode AND IsVisible=1",
                new Dictionary<string, object> { { "ClientCode", clientCode } }).ToList());
        }

        public Task<string> GetCountryCodeAsync(int branchId)
        {
            // Reads ValueSetting from the branch's row with AppSettingId 3. Null when the branch
            // has no such row.
            return Task.FromResult(DapperDataLayer.Query<string>(GetErpClientConnection(),
                "SELECT ValueSetting FROM AppSettingsBranches WHERE BranchId=@BranchId AND AppSettingId=3",
                new Dictionary<string, object> { { "BranchId", branchId } }).FirstOrDefault());
        }

        public string GetErpClientConnection()
        {
            // Example: DbClientServer empty and DbServer "srvA" gives "srvA". When both are empty,
            // the ConnectionData:dbClientServer configuration value is used, and that value may
            // itself be null.
            string server = string.IsNullOrEmpty(_tenant.DbClientServer) ? _tenant.DbServer : _tenant.DbClientServer;
            if (string.IsNullOrEmpty(server))
                server = _configuration.GetValue<string>("ConnectionData:dbClientServer");
            return ConnectionStringData.GetConnectionString(null, server, "DALTATO.ERP_Client");
        }
    }
}
