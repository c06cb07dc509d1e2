/*
 * Runs numbered configuration scripts against a database named by an explicit connection string.
 * It can create the updates table, list the update numbers stored there, execute scripts, and save
 * an update number with its date.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface IDatabaseConfigurationRepo
    {
        void SaveConfigurationUpdate(string connectionString, int updateNumber, DateTime updateDate);
        void UpdateDatabase(string connectionString, string script);
        List<int> GetConfigurationUpdateNumbers(string connectionString);
        void CreateConfigurationUpdatesTable(string connectionString);
        void ExecuteFile(string connectionString, string script);
    }
}
