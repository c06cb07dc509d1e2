/*
 * Carries one branch of a client. It holds the branch's ids and codes, English and Arabic names,
 * and the server and database names for its main, log and payroll data. It also holds a folder
 * name and flags for whether the branch is visible and whether it is the default.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class BranchModel
    {
        public int BranchId { get; set; }
        public int BranchCode { get; set; }
        public int ClientCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string ServerName { get; set; }
        public string DataBaseName { get; set; }
        public string LogDatabaseName { get; set; }
        public string PayrollServerName { get; set; }
        public string PayrollDataBaseName { get; set; }
        public string DCenterFolderName { get; set; }
        public bool IsVisible { get; set; }
        public bool IsDefault { get; set; }
    }
}
