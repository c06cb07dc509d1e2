using API.Workflow;
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using SmtpSink;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Http;

namespace Workflow.Tests
{
    /// <summary>
    /// The program on the SQLite stand-in of SQL Server: a fresh data folder with the registry of
    /// stubs/sqlite (one client, two branches), and the SMTP sink as its mail server.
    /// </summary>
    public class WorkflowApiFactory : WebApplicationFactory<Startup>
    {
        public WorkflowApiFactory()
        {
            DataPath = Directory.CreateTempSubdirectory("workflow-tests-").FullName;
            Sink = new SmtpSinkServer(Path.Combine(DataPath, "mail"));
            // The sink's certificate is self-signed: the program's mail client trusts it in the tests.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => certificate?.Subject == "CN=localhost";
            // The other systems' databases of the stand-in: the client registry and the branches' logs.
            foreach (var (database, script) in new[] { ("DALTATO.ERP_Client", "registry"), ("WorkflowLog_Branch1", "log"), ("WorkflowLog_Branch2", "log") })
            {
                using var connection = new SqliteConnection($"Data Source={Path.Combine(DataPath, database + ".db")}");
                connection.Open();
                using var command = connection.CreateCommand();
                command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sqlite", script + ".sql"));
                command.ExecuteNonQuery();
            }
        }

        public string DataPath { get; }
        public SmtpSinkServer Sink { get; }
        public IServiceCollection RegisteredServices { get; private set; }

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            builder.UseEnvironment("Development");
            builder.ConfigureServices(services =>
            {
                RegisteredServices = services;
                // Quartz keeps its schedulers by name for the whole process: each program of the
                // tests gets its own, so disposing one does not shut down another's.
                services.AddSingleton(new NameValueCollection { ["quartz.scheduler.instanceName"] = "Workflow-" + Guid.NewGuid() });
            });
            builder.ConfigureAppConfiguration((context, configuration) => configuration.AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionData:DbProvider"] = "Sqlite",
                ["ConnectionData:SqliteDataPath"] = DataPath,
            }));
        }

        /// <summary>
        /// A client that sends the tenant headers of branch 1 and the given caller.
        /// </summary>
        public HttpClient CreateTenantClient(int actionBy = 1, string dbName = "Workflow_Branch1", int branchId = 1, string culture = "en")
        {
            var client = CreateClient();
            client.DefaultRequestHeaders.Add("dbServer", "127.0.0.1");
            client.DefaultRequestHeaders.Add("dbName", dbName);
            client.DefaultRequestHeaders.Add("logDbName", "WorkflowLog_Branch" + branchId);
            client.DefaultRequestHeaders.Add("ClientCode", "1");
            client.DefaultRequestHeaders.Add("BranchId", branchId.ToString());
            client.DefaultRequestHeaders.Add("actionBy", actionBy.ToString());
            client.DefaultRequestHeaders.Add("Culture", culture);
            return client;
        }

        /// <summary>
        /// The program's EF context on a branch database of the stand-in, to seed rows of tables
        /// the program does not fill itself (employees, tracks, request types ...).
        /// </summary>
        public WorkflowContext BranchContext(string dbName = "Workflow_Branch1")
        {
            _ = Services; // the program is started, so its start-up migration has run
            return new WorkflowContext(new DbContextOptionsBuilder<WorkflowContext>()
                .UseSqlite($"Data Source={Path.Combine(DataPath, dbName + ".db")}").Options);
        }

        /// <summary>
        /// Runs SQL on a branch database of the stand-in (test data of tables the program does not
        /// fill itself).
        /// </summary>
        public void ExecuteOnBranch(string sql, string dbName = "Workflow_Branch1")
        {
            using var connection = new SqliteConnection($"Data Source={Path.Combine(DataPath, dbName + ".db")}");
            connection.Open();
            using var command = connection.CreateCommand();
            command.CommandText = sql;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// The first value of a query on a branch's log database (audit rows), branch 1's unless
        /// named.
        /// </summary>
        public object QueryLog(string sql, string logDbName = "WorkflowLog_Branch1")
        {
            using var connection = new SqliteConnection($"Data Source={Path.Combine(DataPath, logDbName + ".db")}");
            connection.Open();
            using var command = connection.CreateCommand();
            command.CommandText = sql;
            return command.ExecuteScalar();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Sink.Dispose();
        }
    }
}
