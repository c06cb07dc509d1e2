/*
 * Reads and rewrites raw punch rows in TimeCheckInOutPure with Dapper, over a connection built
 * from the configured connection string. Each call opens its own connection and closes it when its
 * using block ends. The search joins Employees for names and adds a condition only for each filter
 * that is supplied. The update writes edited punches back by SerialAuto, with the acting user and
 * the database time. The WorkflowContext is held only so Dispose can release it.
 */
using Dapper;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// The raw check-in/out punches (TimeCheckInOutPure) of the attendance database.
    /// </summary>
    public class ChangeInOutAttendanceRepo : IChangeInOutAttendanceRepo
    {
        private WorkflowContext _context;

        public ChangeInOutAttendanceRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<TimeCheckPureModel> GetTimeCheckInOutPureData(int actionBy, int? employeeCode, string sectionCode, DateTime? srchFromDate, DateTime? srchToDate)
        {
            // WHERE 1=1 lets each optional filter be appended as " AND ..." without checking
            // whether it is the first condition.
            var sql = new StringBuilder("SELECT t.SerialAuto, t.EmployeeCode, t.CheckTime, t.CheckType, e.Name AS EmployeeName, e.Arabic_Name AS EmployeeArabicName FROM TimeCheckInOutPure t INNER JOIN Employees e ON e.EmployeeCode = t.EmployeeCode WHERE 1=1");
            if (employeeCode.HasValue)
                sql.Append(" AND t.EmployeeCode=@EmployeeCode");
            // A null or empty section code adds no section filter.
            if (!string.IsNullOrEmpty(sectionCode))
                sql.Append(" AND e.SectionCode=@SectionCode");
            // CONVERT(DATE, ...) drops the time of day on both sides, so the bounds work in whole
            // days. For example, a to-date carrying an afternoon time still includes that day's
            // late-evening punches.
            if (srchFromDate.HasValue)
                sql.Append(" AND CONVERT(DATE, t.CheckTime) >= CONVERT(DATE, @FromDate)");
            if (srchToDate.HasValue)
                sql.Append(" AND CONVERT(DATE, t.CheckTime) <= CONVERT(DATE, @ToDate)");
            // Sorting by employee and then by time keeps each employee's punches together and in
            // order.
            sql.Append(" ORDER BY t.EmployeeCode, t.CheckTime");
            using (var connection = SharedKernel.Global.ConnectionStringData.CreateConnection(ConnectionManager.GetConectionByConfig()))
            {
                // The filter values are bound as parameters and never spliced into the SQL text;
                // only the presence of each condition changes the text.
                return connection.Query<TimeCheckPureModel>(sql.ToString(), new
                {
                    EmployeeCode = employeeCode,
                    SectionCode = sectionCode,
                    FromDate = srchFromDate,
                    ToDate = srchToDate
                }).ToList();
            }
        }

        public List<TimeCheckPureModel> GetTimeCheckPureBySerialAuto(List<int> serialAutoList)
        {
            using (var connection = SharedKernel.Global.ConnectionStringData.CreateConnection(ConnectionManager.GetConectionByConfig()))
            {
                // Dapper expands IN @SerialAutoList into one parameter per item, and an empty list
                // matches no rows.
                return connection.Query<TimeCheckPureModel>(
                    "SELECT t.SerialAuto, t.EmployeeCode, t.CheckTime, t.CheckType FROM TimeCheckInOutPure t WHERE t.SerialAuto IN @SerialAutoList",
                    new { SerialAutoList = serialAutoList }).ToList();
            }
        }

        /// <summary>
        /// Stores the changed time and type of each punch, with who changed it and when.
        /// </summary>
        public bool UpdateTimeCheckInOutPureData(int actionBy, List<TimeCheckPureModel> model)
        {
            using (var connection = SharedKernel.Global.ConnectionStringData.CreateConnection(ConnectionManager.GetConectionByConfig()))
            {
                // Because a list is passed, Dapper runs the UPDATE once per item. ModificationDate
                // comes from the database clock through GETDATE(), not from this machine.
                connection.Execute(
                    "UPDATE TimeCheckInOutPure SET CheckTime=@CheckTime, CheckType=@CheckType, ModifiedBy=@ActionBy, ModificationDate=GETDATE() WHERE SerialAuto=@SerialAuto",
                    model.Select(m => new { m.CheckTime, m.CheckType, ActionBy = actionBy, m.SerialAuto }).ToList());
                // Returns true whenever Execute does not throw, even when no SerialAuto matched a
                // row.
                return true;
            }
        }

        public void Dispose()
        {
            if (_context == null)
                return;
            // The context is disposed once and then set to null, so later calls return early.
            _context.Dispose();
            _context = null;
        }
    }
}
