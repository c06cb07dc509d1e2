/*
 * Applies schema upgrades to a database named by a connection string passed into each call, so the
 * class holds no state. Applied update numbers are recorded in a ConfigurationUpdates table.
 * CreateConfigurationUpdatesTable must make sure that table exists before
 * GetConfigurationUpdateNumbers or SaveConfigurationUpdate run against it. Scripts run either
 * directly through Dapper or through DbUp.
 */
using DAL.Workflow.IRepositories;
using DbUp;
using DALTATO.Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace DAL.Workflow.Repositories
{
    public class DatabaseConfigurationRepo : IDatabaseConfigurationRepo
    {
        public void SaveConfigurationUpdate(string connectionString, int updateNumber, DateTime updateDate)
        {
            var query = "INSERT INTO [ConfigurationUpdates] (UpdateNumber,UpdateDate) VALUES (@UpdateNumber,@UpdateDate)";
            // The keys come from nameof of the two arguments and supply the values for the two
            // placeholders of the insert.
            var parameters = new Dictionary<string, object>()
            {
                {nameof(updateNumber),updateNumber },
                {nameof(updateDate),updateDate }
            };
            DapperDataLayer.Execute(connectionString, query, parameters);
        }

        public void UpdateDatabase(string connectionString, string script)
        {
            DapperDataLayer.Execute(connectionString, script);
        }

        public List<int> GetConfigurationUpdateNumbers(string connectionString)
        {
            var results = DapperDataLayer.Query<int>(connectionString, "SELECT UpdateNumber FROM [ConfigurationUpdates]");
            return results.ToList();
        }

        public void CreateConfigurationUpdatesTable(string connectionString)
        {
            try
            {
                // This select only checks whether the table exists: any exception, not just a
                // missing table, leads to the create script below.
                DapperDataLayer.Query(connectionString, "SELECT * FROM [ConfigurationUpdates]");
            }
            catch (Exception)
            {
                StringBuilder createTableScript = new StringBuilder("CREATE TABLE [dbo].[ConfigurationUpdates](");
                createTableScript.AppendLine("[ID] [int] IDENTITY(1,1) NOT NULL,");
                createTableScript.AppendLine("[UpdateNumber] [int] NOT NULL,");
                createTableScript.AppendLine("[UpdateDate] [datetime] NOT NULL,");
                createTableScript.AppendLine("CONSTRAINT [PK_ConfigurationUpdates] PRIMARY KEY CLUSTERED ([ID] ASC) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]");
                DapperDataLayer.Execute(connectionString, createTableScript.ToString());
            }
        }

        public void ExecuteFile(string connectionString, string script)
        {
            // A fresh GUID name means DbUp's journal never matches an earlier entry, so the script
            // runs on every call instead of being skipped as already applied.
            var scriptName = Guid.NewGuid().ToString();
            var upgrader =
               DeployChanges.To
                   .SqlDatabase(connectionString)
                   .WithScript(scriptName, script)
                   .Build();
            var result = upgrader.PerformUpgrade();
            if (!result.Successful)
            {
                // The upgrade error is rethrown, so callers see the failure as an exception
                // instead of a result flag.
                throw result.Error;
            }
        }
    }
}
