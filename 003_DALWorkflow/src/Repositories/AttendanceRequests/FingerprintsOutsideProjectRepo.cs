/*
 * Reads and writes finger-area attendance logs in the branch database with Dapper. Each method
 * opens its own connection from ConnectionManager.BranchConnectionString; the injected
 * WorkflowContext is only held so it can be disposed. SaveFingerAreaLogInProjects attaches a log
 * to a project code and adds its unit and task rows. GetById loads one log with its tasks.
 * GetEmployeeFingerprintsOutsideProject lists checkpoint records whose log has no project code
 * yet, narrowed by optional filters.
 */
using AutoMapper;
using Dapper;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AttendanceRrequests;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global;
using SharedKernel.Global.APIIntegration.ViewModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
   public class FingerprintsOutsideProjectRepo : IFingerprintsOutsideProjectRepo, IDisposable
    {
        #region Properties
        /// <summary>
        /// Owned by this repository: Dispose(true) disposes it and clears the field.
        /// </summary>
        protected WorkflowContext _context;
        #endregion
        #region Constructors

        public FingerprintsOutsideProjectRepo(WorkflowContext context)
        {
            _context = context;
        }

        #endregion

        #region Local methods

        #region dispose
        /// <summary>
        /// the public method to be called outside the class without parameters to free the reserved memory
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// the protected dispose method, we pass true in the Dispose() method.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // When called with false, the context is left untouched.
            if (!disposing)
                return;
            if (_context == null)
                return;
            _context.Dispose();
            // Clearing the field makes a second Dispose call return at the null check.
            _context = null;
        }

        #endregion

        #region Get


        public bool SaveFingerAreaLogInProjects(FingerAreaLogsModel fingerAreaLogs)
        {
            // Any exception is swallowed and turned into a false result. The three statements run
            // without a transaction, so if a later insert fails, the project code update already
            // applied stays in place.
            try
            {
                using (var conn = ConnectionStringData.CreateConnection(ConnectionManager.BranchConnectionString))
                {
                    var updateQuery = new StringBuilder();
                    updateQuery.Append("update FingerAreaLogs set FingerAreaProjectsCode=@FingerAreaProjectsCode  where  FingerAreaLogId=@FingerAreaLogId");
                    // If no row has this FingerAreaLogId, nothing is updated, yet the method
                    // carries on and still returns true.
                    conn.Execute(updateQuery.ToString(), param: new { fingerAreaLogs.FingerAreaProjectsCode, fingerAreaLogs.FingerAreaLogId }, transaction: null);

                    if (fingerAreaLogs.FingerAreaLogUnits != null && fingerAreaLogs.FingerAreaLogUnits.Count > 0)
                    {
                        var insertUnitsQuery = new StringBuilder();
                        insertUnitsQuery.Append("INSERT [dbo].[FingerAreaLogUnits] ( [FingerAreaLogId], [FingerAreaUnitCode]) VALUES ( @FingerAreaLogId, @FingerAreaUnitCode)");
                        // Given a list of parameter objects, Dapper runs the insert once per
                        // element. For example, three units produce three rows, each tagged with
                        // the parent FingerAreaLogId. Existing unit rows are not removed first.
                        conn.Execute(insertUnitsQuery.ToString(), param: fingerAreaLogs.FingerAreaLogUnits.Select(item => new { fingerAreaLogs.FingerAreaLogId, item.FingerAreaUnitCode }).ToList(), transaction: null);
                    }

                    if (fingerAreaLogs.FingerAreaLogTasks != null && fingerAreaLogs.FingerAreaLogTasks.Count > 0)
                    {
                        var insertTasksQuery = new StringBuilder();
                        insertTasksQuery.Append("INSERT [dbo].[FingerAreaLogTasks] ( [FingerAreaLogId], [PositionTasksCode]) VALUES ( @FingerAreaLogId, @PositionTasksCode)");
                        // Works the same way as the unit insert: one row per task, all linked to
                        // the same FingerAreaLogId.
                        conn.Execute(insertTasksQuery.ToString(), param: fingerAreaLogs.FingerAreaLogTasks.Select(item => new { fingerAreaLogs.FingerAreaLogId, item.PositionTasksCode }).ToList(), transaction: null);
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {

            }
            return false;
        }



        /// <summary>
        /// The id is matched against LoginId, not FingerAreaLogId. Returns null when no log
        /// matches. Only tasks are loaded; units are not.
        /// </summary>
        public FingerAreaLogsModel GetById(int id)
        {
            using (var conn = ConnectionStringData.CreateConnection(ConnectionManager.BranchConnectionString))
            {
                var selectSql = new StringBuilder();
                selectSql.Append("select * from FingerAreaLogs WHERE LoginId=@Id");
                // FirstOrDefault keeps only the first matching row when several logs share a
                // LoginId.
                var fingerAreaLogsModel = conn.Query<FingerAreaLogsModel>(selectSql.ToString(), new { Id = id }).FirstOrDefault();
                if (fingerAreaLogsModel != null)
                {
                    selectSql = new StringBuilder();
                    selectSql.Append("select * from FingerAreaLogTasks WHERE FingerAreaLogId=@FingerAreaLogId");
                    var FingerAreaLogTasks = conn.Query<FingerAreaLogTasksModel>(selectSql.ToString(), new { fingerAreaLogsModel.FingerAreaLogId }).ToList();
                    // Tasks are assigned only when at least one exists. With none, the model keeps
                    // whatever FingerAreaLogTasks value it was built with.
                    if (FingerAreaLogTasks.Count > 0)
                    {
                        fingerAreaLogsModel.FingerAreaLogTasks = FingerAreaLogTasks;
                    }
                }
                return fingerAreaLogsModel;
            }
        }

        /// <summary>
        /// Returns one row per checkpoint record, joined to the employee and area names, for logs
        /// not yet linked to a project.
        /// </summary>
        public List<EmployeeFingerAreaPointgModel> GetEmployeeFingerprintsOutsideProject(int? employeeCode, DateTime? srchFromDate, DateTime? SrchToDate, int? SrchSectionCode, int? SrchDepartmentCode,int? SrchFingerAreaCode)
        {

            using (var conn = ConnectionStringData.CreateConnection(ConnectionManager.BranchConnectionString))
            {
                var selectSql = new StringBuilder();
                selectSql.Append("select empFingerArea.FingerAreaCode,");
                selectSql.Append(" FingerAreaCheckPointLogCode,empFingerArea.EmployeeCode,empFingerArea.CheckDateTime,emp.Name EmployeeNameEn,emp.Arabic_Name EmployeeNameAr,emp.PositionCode as 'PositionCode',");

                // @Language is 1 when the current language is Arabic, selecting Arabic_Name; any
                // other value selects Name.
                selectSql.Append(@"case when @Language = 1 then FingerArea.Arabic_Name else FingerArea.Name end as FingerAreaName");

                selectSql.Append(@" from FingerAreaLogs as FingerLogs ");
                    // The ON for this join comes after the Employees join. SQL Server therefore
                    // joins checkpoints to employees first, then matches the result to
                    // FingerAreaLogs through LoginId = FingerAreaCheckPointLogCode.
                    selectSql.Append(@" inner join  FingerAreaCheckPointLogs as empFingerArea");
                      selectSql.Append(@" inner join Employees as emp on emp.EmployeeCode=empFingerArea.EmployeeCode ");
                        selectSql.Append(@" on FingerLogs.LoginId=empFingerArea.FingerAreaCheckPointLogCode ");
                   
                    selectSql.Append(@" inner join FingerArea on FingerArea.FingerAreaCode = empFingerArea.FingerAreaCode");


                // Logs that already have a project code, such as those set by
                // SaveFingerAreaLogInProjects, are excluded.
                selectSql.Append(@" WHERE FingerLogs.FingerAreaProjectsCode is Null  ");

                // Each filter is appended only when its value is supplied. All parameters are
                // still passed below, and SQL that does not reference them ignores them.
                if (employeeCode.HasValue)
                {
                    selectSql.Append(" and empFingerArea.EmployeeCode=@EmployeeCode");
                }
                if (SrchSectionCode.HasValue)
                {
                    selectSql.Append(" and emp.SectionCode = @SectionCode");
                }
                if (SrchDepartmentCode.HasValue)
                {
                    selectSql.Append(" and emp.DepartmentCode = @DepartmentCode");
                }

                if (SrchFingerAreaCode.HasValue)
                {
                    selectSql.Append(" and FingerArea.FingerAreaCode = @FingerAreaCode");
                }
                
                // DateTime.MinValue as the start or DateTime.MaxValue as the end counts as no
                // bound. For example, a start date with an end of MaxValue falls to the second
                // branch and applies only the lower bound. CONVERT(DATE, ...) compares whole days,
                // so any time on the end day still matches.
                if (srchFromDate.HasValue && srchFromDate.Value > DateTime.MinValue && SrchToDate.HasValue && SrchToDate.Value < DateTime.MaxValue)
                {
                    selectSql.Append(@" AND CONVERT(DATE, CheckDateTime) >= CONVERT(DATE, @FromDate) AND CONVERT(DATE, CheckDateTime) <= CONVERT(DATE, @ToDate)");
                }
                else if (srchFromDate.HasValue && srchFromDate.Value > DateTime.MinValue)
                {
                    selectSql.Append(@" AND CONVERT(DATE, CheckDateTime) >= CONVERT(DATE, @FromDate)");
                }
                else if (SrchToDate.HasValue && SrchToDate.Value < DateTime.MaxValue)
                {
                    selectSql.Append(@" AND CONVERT(DATE, CheckDateTime) <= CONVERT(DATE, @ToDate)");
                }
                // Dates are truncated with .Date before being sent. Null inputs go as SQL NULL,
                // but their conditions are never appended.
                var resultPresence = conn.Query<EmployeeFingerAreaPointgModel>(selectSql.ToString(),
                    new
                    {
                        Language = AppConfiguration.CurrentLanguage == Languages.Arabic ? 1 : 2,
                        EmployeeCode = employeeCode,
                        SectionCode = SrchSectionCode,
                        DepartmentCode = SrchDepartmentCode,
                        FingerAreaCode = SrchFingerAreaCode,
                        FromDate = srchFromDate.HasValue ? srchFromDate.Value.Date : (DateTime?)null,
                        ToDate = SrchToDate.HasValue ? SrchToDate.Value.Date : (DateTime?)null
                    }).ToList();
                return resultPresence;
            }
        }



        #endregion


        #endregion
    }
}
