/*
 * Builds connection strings on demand from the request's TenantContext and bound AppSettings,
 * recomputing each one on every call. Only GetBranchConnection validates the tenant first.
 * GetPayrollConnection goes through GetErpClientConnection to read the tenant's branch row.
 */
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Microsoft.Extensions.Options;
using DALTATO.Dapper;
using SharedKernel.Global;
using System;
using System.Linq;

namespace DAL.Workflow.ApplicationContext
{
    public class ConnectionServiceAppService : IConnectionService
    {
        private readonly TenantContext _tenant;                 
        private readonly AppSettings _settings;

        public ConnectionServiceAppService(TenantContext tenant, IOptions<AppSettings> settings) => (_tenant, _settings) = (tenant, settings.Value);


        public string GetBranchConnection()
        {
            Validate();

            return ConnectionStringData
                .GetConnectionString(null, _tenant.DbServer, _tenant.DbName);
        }

        public string GetLogConnection()
        {
            return ConnectionStringData
                .GetConnectionString(null, _tenant.DbServer, _tenant.LogDbName);
        }

        public string GetErpClientConnection()
        {
            // Falls back from the tenant's DbClientServer to its DbServer, then to the configured
            // dbClientServer when both are empty.
            string dbClientServer = string.IsNullOrEmpty(_tenant.DbClientServer) ?  _tenant.DbServer : _tenant.DbClientServer;

            if (string.IsNullOrEmpty(dbClientServer))
            {
                dbClientServer = _settings.dbClientServer;
            }

            return ConnectionStringData
                .GetConnectionString(null,
                dbClientServer,
                "DALTATO.ERP_Client");
        }

        public string GetPayrollConnection()
        {
            // Queries the client database on each call. A BranchId with no row leaves branch null,
            // and the return statement throws.
            BranchModel branch = DapperDataLayer
                .Query<BranchModel>(GetErpClientConnection(),
                $@"SELECT * FROM Branches WHERE BranchId='{_tenant.BranchId}'")
                .FirstOrDefault();

            return ConnectionStringData
                .GetConnectionString(null, 
                branch.PayrollServerName, 
                branch.PayrollDataBaseName);
        }

        /// <summary>
        /// Throws before any string is built when the server or database name is null or empty.
        /// </summary>
        private void Validate()
        {
            if (string.IsNullOrEmpty(_tenant.DbServer) ||
                string.IsNullOrEmpty(_tenant.DbName))
                throw new Exception("Invalid Tenant Connection Data");
        }
    }
}
