/*
 * Keeps branch connection state for the current run and loads branch and client rows from the
 * shared client database. SetPayrollConnectionString, given dbServer and dbName, resolves Branch,
 * Client, BranchLst, CountryCode and the payroll and log strings. SetAppConnectionString builds
 * the branch string and test-opens it. GetDefaultConnectionString instead starts from a client
 * code and picks that client's default branch. The lookup helpers read ErpClientConnectionString,
 * BranchConnectionString or the cached BranchLst, so one of those setup methods has to have run
 * first.
 */
using DAL.Workflow.Models;
using DALTATO.Dapper;
using SharedKernel.Global;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using DAL.Workflow.Repositories;

namespace DAL.Workflow.ApplicationContext
{
    /// <summary>
    /// All members are static, but each request and job run reads back the values it set itself,
    /// so concurrent requests of other branches don't change them. A value that a run has not set
    /// is the last one set in the process.
    /// </summary>
    public class ConnectionManager
    {
        /// <summary>
        /// Holds one value per async flow plus the last value set anywhere. The StrongBox lets a
        /// run that set null or zero read that back instead of _last. AsyncLocal hands a run's box
        /// to the tasks it starts, but a value set inside such a task is not seen by the code that
        /// started it.
        /// </summary>
        private class RunValue<T>
        {
            private readonly AsyncLocal<StrongBox<T>> _run = new AsyncLocal<StrongBox<T>>();
            private T _last;
            public T Value
            {
                get { return _run.Value != null ? _run.Value.Value : _last; }
                // Each set also overwrites _last, which any flow without its own box reads.
                set { _run.Value = new StrongBox<T>(value); _last = value; }
            }
        }
        private static readonly RunValue<string> _dbServer = new RunValue<string>();
        public static string dbServer { get => _dbServer.Value; set => _dbServer.Value = value; }
        private static readonly RunValue<string> _dbClientServer = new RunValue<string>();
        public static string dbClientServer { get => _dbClientServer.Value; set => _dbClientServer.Value = value; }
        private static readonly RunValue<string> _dbName = new RunValue<string>();
        public static string dbName { get => _dbName.Value; set => _dbName.Value = value; }
        private static readonly RunValue<string> _logDbName = new RunValue<string>();
        public static string logDbName { get => _logDbName.Value; set => _logDbName.Value = value; }
        private static readonly RunValue<string> _PayrollServerName = new RunValue<string>();
        public static string PayrollServerName { get => _PayrollServerName.Value; set => _PayrollServerName.Value = value; }
        private static readonly RunValue<string> _PayrollDataBaseName = new RunValue<string>();
        public static string PayrollDataBaseName { get => _PayrollDataBaseName.Value; set => _PayrollDataBaseName.Value = value; }
        private static readonly RunValue<string> _BranchConnectionString = new RunValue<string>();
        public static string BranchConnectionString { get => _BranchConnectionString.Value; set => _BranchConnectionString.Value = value; }
        private static readonly RunValue<string> _BranchLogConnectionString = new RunValue<string>();
        public static string BranchLogConnectionString { get => _BranchLogConnectionString.Value; set => _BranchLogConnectionString.Value = value; }
        private static readonly RunValue<string> _PayrollConnectionString = new RunValue<string>();
        public static string PayrollConnectionString { get => _PayrollConnectionString.Value; set => _PayrollConnectionString.Value = value; }
        private static readonly RunValue<string> _ErpClientConnectionString = new RunValue<string>();
        public static string ErpClientConnectionString { get => _ErpClientConnectionString.Value; set => _ErpClientConnectionString.Value = value; }

        private static readonly RunValue<bool> _HasWhatsAppService = new RunValue<bool>();
        public static bool HasWhatsAppService { get => _HasWhatsAppService.Value; set => _HasWhatsAppService.Value = value; }

        private static readonly RunValue<BranchModel> _Branch = new RunValue<BranchModel>();
        public static BranchModel Branch { get => _Branch.Value; set => _Branch.Value = value; }
        private static readonly RunValue<ClientModel> _Client = new RunValue<ClientModel>();
        public static ClientModel Client { get => _Client.Value; set => _Client.Value = value; }
        private static readonly RunValue<int> _ClientCode = new RunValue<int>();
        public static int ClientCode { get => _ClientCode.Value; set => _ClientCode.Value = value; }
        private static readonly RunValue<int> _ActionBy = new RunValue<int>();
        public static int ActionBy { get => _ActionBy.Value; set => _ActionBy.Value = value; }
        private static readonly RunValue<int> _BranchId = new RunValue<int>();
        public static int BranchId { get => _BranchId.Value; set => _BranchId.Value = value; }
        private static readonly RunValue<List<BranchModel>> _BranchLst = new RunValue<List<BranchModel>>();
        public static List<BranchModel> BranchLst { get => _BranchLst.Value; set => _BranchLst.Value = value; }
        private static readonly RunValue<string> _CountryCode = new RunValue<string>();
        public static string CountryCode { get => _CountryCode.Value; set => _CountryCode.Value = value; }
        private static string dbClientName { get { return "DALTATO.ERP_Client"; } }
        /// <summary>
        /// Sets neither Branch nor the payroll string; those come from SetPayrollConnectionString
        /// or GetDefaultConnectionString.
        /// </summary>
        public static void SetAppConnectionString()
        {

            // Without a server or database name nothing is rebuilt or tested, and reads keep
            // returning earlier values.
            if (string.IsNullOrEmpty(dbServer) || string.IsNullOrEmpty(dbName))
            {
                return;
            }


            // Past the guard the condition is always false, so this always builds from dbServer
            // and dbName.
            BranchConnectionString = (string.IsNullOrEmpty(dbServer) || string.IsNullOrEmpty(dbName)) ? string.Empty : ConnectionStringData.GetConnectionString(null, dbServer, dbName);
            BranchLogConnectionString = ConnectionStringData.GetConnectionString(null, dbServer, logDbName);
            // Copied before the test, so ConnectionStringData already holds the new values if the
            // test throws.
            ConnectionStringData.BranchConnectionString = BranchConnectionString;
            ConnectionStringData.ErpClientConnectionString = ErpClientConnectionString;
            ConnectionStringData.BranchId = BranchId;
            ConnectionStringData.ActionBy = ActionBy;
            CheckConnectionStringValid();
    

        }

        /// <summary>
        /// Opens and closes a connection to BranchConnectionString. Any failure is rethrown as an
        /// Exception with the message key MsgInvalidConnectionString, without the original error
        /// attached.
        /// </summary>
        public static void CheckConnectionStringValid()
        {
            try
            {
                using (var connection = ConnectionStringData.CreateConnection(BranchConnectionString))
                {
                    connection.Open();
                    connection.Close();

                }
   
            }
            catch (Exception)
            {

                throw new Exception("MsgInvalidConnectionString");
            }
          
        }

        /// <summary>
        /// Starts from a client code and loads the client's visible default branch, or failing that
        /// the first visible branch the query returns. It then derives the branch, log and payroll
        /// strings and loads Client, BranchLst and CountryCode. BranchId, dbServer and dbName are
        /// not set here.
        /// </summary>
        public static void GetDefaultConnectionString(int clientCode, string clientServer)
        {

            ErpClientConnectionString = ConnectionStringData.GetConnectionString(null, clientServer, dbClientName);

            Branch = DapperDataLayer.Query<BranchModel>(ErpClientConnectionString, $@"SELECT * FROM Branches WHERE ClientCode='{clientCode}' and  IsVisible=1 and IsDefault=1").FirstOrDefault();
            if (Branch == null)
            {
                Branch= DapperDataLayer.Query<BranchModel>(ErpClientConnectionString, $@"SELECT * FROM Branches WHERE ClientCode='{clientCode}' and  IsVisible=1 ").FirstOrDefault();
            }

            // A client with no visible branch leaves Branch null, and this line throws.
            BranchConnectionString = ConnectionStringData.GetConnectionString(null, Branch.ServerName, Branch.DataBaseName);
            BranchLogConnectionString = ConnectionStringData.GetConnectionString(null, Branch.ServerName, Branch.LogDatabaseName);
            PayrollConnectionString = ConnectionStringData.GetConnectionString(null, Branch.PayrollServerName, Branch.PayrollDataBaseName);
            Client = DapperDataLayer.Query<ClientModel>(ErpClientConnectionString, $@"SELECT * FROM Clients WHERE ClientCode='{clientCode}'").FirstOrDefault();


            BranchLst = DapperDataLayer.Query<BranchModel>(ErpClientConnectionString, $@"SELECT NameAr as Arabic_Name ,* FROM Branches WHERE IsVisible=1 and ClientCode='{clientCode}'").ToList();
            // Reads the branch's setting row with AppSettingId 3; the result is null when the
            // branch has no such row.
            CountryCode = DapperDataLayer.Query<string>(ErpClientConnectionString, $@"  select ValueSetting from AppSettingsBranches where  BranchId='{Branch.BranchId}' and AppSettingId=3 ").FirstOrDefault();
        }
        /// <summary>
        /// Fills Branch, Client, BranchLst, CountryCode and the payroll and log strings for the
        /// current dbServer and dbName; BranchConnectionString is not built here.
        /// </summary>
        public static void SetPayrollConnectionString()
        {
            if (string.IsNullOrEmpty(dbServer) || string.IsNullOrEmpty(dbName))
            {
                return;
            }
            if (string.IsNullOrEmpty(dbClientServer))
            {
                // After this, dbClientServer is never empty, so the block below depends only on
                // BranchId.
                dbClientServer = dbServer;
            }

            // With no BranchId, the branch is found by database name. Example: dbName "D1"
            // matching a row with BranchId 5 and ClientCode 2 sets BranchId 5 and, if unset,
            // ClientCode 2; the block below then reloads branch 5 by id. No matching row leaves
            // Branch null, and the next line throws.
            if (BranchId == 0)
            {
                ErpClientConnectionString = ConnectionStringData.GetConnectionString(null, dbClientServer, dbClientName);
                Branch = DapperDataLayer.Query<BranchModel>(ErpClientConnectionString, "SELECT * FROM Branches WHERE DatabaseName=@DatabaseName", new Dictionary<string, object> { { "DatabaseName", dbName } }).FirstOrDefault();
                BranchId = Branch.BranchId;
                if (ClientCode==0)
                {
                    ClientCode = Branch.ClientCode;

                }

            }

            if (!string.IsNullOrEmpty(dbClientServer) && BranchId>0)
            {
                ErpClientConnectionString = ConnectionStringData.GetConnectionString(null, dbClientServer, dbClientName);
                Branch = DapperDataLayer.Query<BranchModel>(ErpClientConnectionString, $@"SELECT * FROM Branches WHERE BranchId='{BranchId}'").FirstOrDefault();
                Client = DapperDataLayer.Query<ClientModel>(ErpClientConnectionString, $@"SELECT * FROM Clients WHERE ClientCode='{ClientCode}'").FirstOrDefault();
                BranchLst = DapperDataLayer.Query<BranchModel>(ErpClientConnectionString, $@"SELECT NameAr as Arabic_Name ,* FROM Branches WHERE IsVisible=1 and ClientCode='{ClientCode}'").ToList();
                PayrollConnectionString = ConnectionStringData.GetConnectionString(null, Branch.PayrollServerName, Branch.PayrollDataBaseName);
                // Uses the run's dbServer, not the branch row's server; only the log database name
                // comes from the branch.
                BranchLogConnectionString = ConnectionStringData.GetConnectionString(null, dbServer, Branch.LogDatabaseName);
                CountryCode = DapperDataLayer.Query<string>(ErpClientConnectionString, $@"  select ValueSetting from AppSettingsBranches where  BranchId='{BranchId}' and AppSettingId=3 ").FirstOrDefault();

            }
        }

        /// <summary>
        /// Looks the branch up through the current ErpClientConnectionString and returns its
        /// payroll or main string according to readPayRoll. An empty dbClientServer or a branchId
        /// below 1 gives an empty string. An id with no row throws on the null branch.
        /// </summary>
        public static string GetConnectionStringByBranchAndConfigPayRoll(int branchId,bool readPayRoll)
        {
            if (!string.IsNullOrEmpty(dbClientServer) && branchId > 0)
            {
                var branch = DapperDataLayer.Query<BranchModel>(ErpClientConnectionString, $@"SELECT * FROM Branches WHERE BranchId='{branchId}'").FirstOrDefault();

                if (readPayRoll)
                {
                    return ConnectionStringData.GetConnectionString(null, branch.PayrollServerName, branch.PayrollDataBaseName);
                }
                else
                {
                    return ConnectionStringData.GetConnectionString(null, branch.ServerName, branch.DataBaseName);
                }
            }

            return string.Empty;        
        }

        /// <summary>
        /// Searches only the cached BranchLst, which holds the client's visible branches, so a
        /// hidden or unknown id gives an empty string. If BranchLst was never loaded, Count throws.
        /// </summary>
        public static string GetConnectionStringByBranch(int branchId)
        {
            if (BranchLst.Count > 0 && BranchLst.Any(x => x.BranchId == branchId))
            {
                var branch = BranchLst.FirstOrDefault(x => x.BranchId == branchId);

                return ConnectionStringData.GetConnectionString(null, branch.ServerName, branch.DataBaseName);
            }

            return string.Empty;        
        }

        /// <summary>
        /// Queries on each call and, unlike BranchLst, includes branches that are not visible.
        /// </summary>
        public static List<BranchModel> GetAllBranches()
        {
            return DapperDataLayer.Query<BranchModel>(ErpClientConnectionString, $@"SELECT NameAr as Arabic_Name ,* FROM Branches WHERE  [ClientCode]={ClientCode}").ToList();
           
        }

        /// <summary>
        /// Matches id against the BranchCode column, not BranchId, within the current ClientCode;
        /// returns null when nothing matches.
        /// </summary>
        public static BranchModel GetBranchById(int id)
        {
            return DapperDataLayer.Query<BranchModel>(ErpClientConnectionString, $@"SELECT NameAr as Arabic_Name ,* FROM Branches WHERE  [BranchCode]={id} And [ClientCode]={ClientCode}").FirstOrDefault();

        }

        /// <summary>
        /// Returns the column's raw value as text, or null when the client has no row.
        /// </summary>
        public static string GetClientHasWhatsAppService()
        {
            return DapperDataLayer.Query<string>(ErpClientConnectionString, $@"SELECT HasWhatsAppService FROM Clients WHERE [ClientCode]={ClientCode}").FirstOrDefault();
        }

        public static string GetConectionByConfig()
        {
            // Convert.ToBoolean gives false for a missing row (null) and parses True or False in
            // any case; any other text throws FormatException. A true value switches the result to
            // the payroll string.
            var ReadTimeAttandancePayRoll = Convert.ToBoolean(DapperDataLayer.Query<string>(BranchConnectionString, "SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey='ReadTimeAttandancePayRoll'").FirstOrDefault());

            string conectionWorkFlow = BranchConnectionString;

            if (ReadTimeAttandancePayRoll)
            {
                conectionWorkFlow = PayrollConnectionString;
            }
            return conectionWorkFlow;
        }
    }
}
