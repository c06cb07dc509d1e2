/*
 * Carries the inputs for producing a report: one object holds the options chosen by the caller,
 * another holds the user, branch and database context, and a wrapper pairs the two as a single
 * request. The types hold data only and have no behaviour.
 */
using System.Collections.Generic;
namespace Models.Workflow
{
    /// <summary>
    /// Request options as strings, so yes/no switches such as IsConsolidatedReport and SeparatePage
    /// carry whatever text the caller sends, not a bool. The only exception is IsEmployeePrivilege,
    /// which is a bool.
    /// </summary>
    public sealed class ReportQueryString
    {
        public string ReportName { get; set; }
        public string ReportArea { get; set; }
        public string SrchYear { get; set; }
        public string SrchMonth { get; set; }
        public string IsConsolidatedReport { get; set; }
        public string LangId { get; set; }
        public string ReportCode { get; set; }
        public string DefaultGroupCode { get; set; }
        public string SeparatePage { get; set; }
        public string ReadPayRoll { get; set; }
        public string SelectionFormula { get; set; }
        public string SortableByCode { get; set; }
        public string SrchYear2 { get; set; }
        public string SrchMonth2 { get; set; }
        public string CalcNo { get; set; }
        public string Notes { get; set; }
        public bool IsEmployeePrivilege { get; set; }
        public string EmailDate { get; set; }
        public string EmailTo { get; set; }
    }
    /// <summary>
    /// Holds the server, database and path context for a report run, plus the employee codes the
    /// user is linked to.
    /// </summary>
    public class CrystalReportModel
    {
        public string BranchNameAr { get; set; }
        public string UserName { get; set; }
        public string PayrollServerName { get; set; }
        public string PayrollDataBaseName { get; set; }
        public string BranchServerName { get; set; }
        public string BranchDatabaseName { get; set; }
        public string BranchConnectionString { get; set; }
        public string ErpPhysicalPath { get; set; }
        public int EmployeeCode { get; set; }
        /// <summary>
        /// Holds employee codes. This list and UserEmployees are separate, with no link enforced
        /// between them here.
        /// </summary>
        public List<int> UserEmployeesFullOption { get; set; }
        public List<int> UserEmployees { get; set; }
    }
    /// <summary>
    /// Pairs the options with their context. Neither property is initialised, so both are null
    /// until they are assigned.
    /// </summary>
    public class CrystalReportRequest
    {
        public ReportQueryString QueryString { get; set; }
        public CrystalReportModel Model { get; set; }
    }
}
