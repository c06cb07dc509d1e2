/*
 * Serves the finger areas employees may check in from, and their attendance records. Areas,
 * points, projects, units, regions and area memberships go through the EF workflow context; reads
 * are mostly untracked, and writes wait for the caller to save. Check-point logs, project log-ins
 * with their units, and mobile device bindings go through Dapper SQL on a fresh branch connection
 * for each call and take effect at once. A check-in may create a FingerAreaLogs log-in row; later
 * calls attach a project and units, set the log-out and compute cost split hours. The two paths
 * share no transaction.
 */
using Dapper;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Finger areas (where employees may check in from the mobile app) over the context, and the
    /// check-point logs, log-ins and mobile devices over the branch connection.
    /// </summary>
    public class FingerAreaRepo : IFingerAreaRepo
    {
        /// <summary>
        /// The field is not readonly because Dispose clears it.
        /// </summary>
        private WorkflowContext _context;

        public FingerAreaRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Each call builds a new connection from the branch connection string; every caller wraps
        /// it in using, and Dapper opens it for the single command.
        /// </summary>
        private static System.Data.Common.DbConnection BranchConnection() => SharedKernel.Global.ConnectionStringData.CreateConnection(ConnectionManager.BranchConnectionString);

        #region Areas

        /// <summary>
        /// Returns only active areas, projected to models in SQL and untracked; points and projects
        /// stay unset.
        /// </summary>
        public List<FingerAreaModel> GetFingerArea()
        {
            return _context.FingerAreas.AsNoTracking().Where(a => a.IsActive)
                .Select(a => new FingerAreaModel { FingerAreaCode = a.FingerAreaCode, Name = a.Name, Arabic_Name = a.Arabic_Name, FingerAreaRegionCode = a.FingerAreaRegionCode })
                .ToList();
        }

        public FingerAreaModel GetFingerAreaWithProjects(int fingerAreaCode)
        {
            // The area is read untracked with its points, and the method returns null for an
            // unknown code; the projects come from a second query.
            var area = _context.FingerAreas.Include(a => a.FingerAreaPoints).AsNoTracking().FirstOrDefault(a => a.FingerAreaCode == fingerAreaCode);
            if (area == null)
                return null;
            return new FingerAreaModel
            {
                FingerAreaCode = area.FingerAreaCode,
                Name = area.Name,
                Arabic_Name = area.Arabic_Name,
                FingerAreaRegionCode = area.FingerAreaRegionCode,
                FingerAreaPoints = area.FingerAreaPoints.ToList(),
                FingerAreaProjects = GetFingerAreaProjectsByFingerAreaCode(fingerAreaCode)
            };
        }

        public List<FingerAreaUnitModel> GetFingerAreaUnitByProjects(List<int> lstProjectCode)
        {
            // Contains becomes an SQL IN list, so an empty list of project codes matches nothing
            // and returns an empty list.
            return _context.FingerAreaUnits.AsNoTracking().Where(u => lstProjectCode.Contains(u.FingerAreaProjectCode))
                .Select(u => new FingerAreaUnitModel { FingerAreaUnitCode = u.FingerAreaUnitCode, FingerAreaProjectCode = u.FingerAreaProjectCode, UnitNumber = u.UnitNumber, UnitCode = u.UnitCode })
                .ToList();
        }

        public List<FingerAreaUnitModel> GetFingerAreaUnitByProjectCode(int fingerAreaProjectCode)
        {
            return GetFingerAreaUnitByProjects(new List<int> { fingerAreaProjectCode });
        }

        public List<FingerAreaRegionModel> GetFingerAreaRegion()
        {
            return _context.FingerAreaRegions.AsNoTracking()
                .Select(r => new FingerAreaRegionModel { FingerAreaRegionCode = r.FingerAreaRegionCode, Name = r.Name, Arabic_Name = r.Arabic_Name })
                .ToList();
        }

        public List<FingerAreaModel> GetFingerAreaByRegion(int fingerAreaRegionCode)
        {
            // The region filter runs in memory after GetFingerArea has loaded every active area,
            // so inactive areas of the region never appear.
            return GetFingerArea().Where(a => a.FingerAreaRegionCode == fingerAreaRegionCode).ToList();
        }

        public List<FingerAreaModel> GetFingerAreaWithPointLst()
        {
            // ToList runs before Select, so the projection, including copying each area's loaded
            // points into a list, happens in memory.
            return _context.FingerAreas.Include(a => a.FingerAreaPoints).AsNoTracking().Where(a => a.IsActive).ToList()
                .Select(a => new FingerAreaModel
                {
                    FingerAreaCode = a.FingerAreaCode,
                    Name = a.Name,
                    Arabic_Name = a.Arabic_Name,
                    FingerAreaRegionCode = a.FingerAreaRegionCode,
                    FingerAreaPoints = a.FingerAreaPoints.ToList()
                }).ToList();
        }

        public List<FingerAreaProjectModel> GetFingerAreaProjectsByFingerAreaCode(int fingerAreaCode)
        {
            // A project is returned once when any of its detail rows names the area, even if
            // several detail rows do.
            return _context.FingerAreaProjects.AsNoTracking()
                .Where(p => p.FingerAreaProjectDetails.Any(d => d.FingerAreaCode == fingerAreaCode))
                .Select(p => new FingerAreaProjectModel { FingerAreaProjectsCode = p.FingerAreaProjectsCode, Name = p.Name, ArabicName = p.ArabicName, ProjectCode = p.ProjectCode })
                .ToList();
        }

        /// <summary>
        /// Returns every area, active or not, as a tracked query that has not yet run.
        /// </summary>
        public IQueryable<FingerArea> GetAllQueryable()
        {
            return _context.FingerAreas;
        }

        public FingerArea GetById(int id)
        {
            // The area is tracked and loaded with its points, so the caller can edit or remove
            // both and then save; null when the code is missing.
            return _context.FingerAreas.Include(a => a.FingerAreaPoints).FirstOrDefault(a => a.FingerAreaCode == id);
        }

        public IQueryable<FingerAreaEmployee> GetFingerAreaEmployeeByFingerAreaCode(int id)
        {
            return _context.FingerAreaEmployees.Where(e => e.FingerAreaCode == id);
        }

        public void AddFingerArea(FingerArea entity)
        {
            _context.FingerAreas.Add(entity);
        }

        public void AddFingerAreaPointsRange(ICollection<FingerAreaPoint> entity)
        {
            _context.FingerAreaPoints.AddRange(entity);
        }

        public IQueryable<FingerAreaEmployee> GetAllFingerAreaEmployeeQueryable()
        {
            return _context.FingerAreaEmployees;
        }

        public void RemoveFingerAreaEmployeeRange(ICollection<FingerAreaEmployee> entity)
        {
            _context.FingerAreaEmployees.RemoveRange(entity);
        }

        public void EditFingerArea(FingerArea entity)
        {
            // Find returns the instance the context already tracks, or loads it. When there is
            // none, or the caller passed that same instance, the entity is attached and marked
            // Modified, so every column is written. Otherwise its values are copied onto the
            // tracked instance, because attaching a second instance with the same key makes EF
            // Core throw; only the changed columns are then updated.
            var stored = _context.FingerAreas.Find(entity.FingerAreaCode);
            if (stored == null || ReferenceEquals(stored, entity))
            {
                _context.Entry(entity).State = EntityState.Modified;
                return;
            }
            _context.Entry(stored).CurrentValues.SetValues(entity);
        }

        public void RemoveFingerAreaPointsRange(ICollection<FingerAreaPoint> entity)
        {
            _context.FingerAreaPoints.RemoveRange(entity);
        }

        public void RemoveFingerArea(FingerArea entity)
        {
            _context.FingerAreas.Remove(entity);
        }

        public List<FingerArea> GetAllActiveArea()
        {
            return _context.FingerAreas.AsNoTracking().Where(a => a.IsActive).ToList();
        }

        public void AddFingerAreaEmployeeRange(ICollection<FingerAreaEmployee> entity)
        {
            _context.FingerAreaEmployees.AddRange(entity);
        }

        public void AddFingerAreaEmployee(FingerAreaEmployee entity)
        {
            _context.FingerAreaEmployees.Add(entity);
        }

        public int GetLastSerialNo()
        {
            // The cast to int? lets Max return null on an empty table, which becomes 0; the result
            // is the highest serial in use, not the next one.
            return _context.FingerAreas.Max(a => (int?)a.SerialNo) ?? 0;
        }

        public IQueryable<FingerAreaEmployee> GetAllTrackingQueryable()
        {
            return _context.FingerAreaEmployees.Where(e => e.IsTracking);
        }

        public List<int?> EmployeeFingerArea(int employeeCode)
        {
            // Returns the area codes of all the employee's memberships; the list is empty when
            // there are none.
            return _context.FingerAreaEmployees.Where(e => e.EmployeeCode == employeeCode).Select(e => (int?)e.FingerAreaCode).ToList();
        }

        /// <summary>
        /// Adds the employee to the area unless already there.
        /// </summary>
        public void AddEmployeeToFingerArea(int EmployeeCode, int FingerAreaCode)
        {
            // The Any check reads the database, so a pair added earlier on this context but not
            // yet saved is not seen and can be added again; nothing is saved here.
            if (!_context.FingerAreaEmployees.Any(e => e.EmployeeCode == EmployeeCode && e.FingerAreaCode == FingerAreaCode))
                _context.FingerAreaEmployees.Add(new FingerAreaEmployee { EmployeeCode = EmployeeCode, FingerAreaCode = FingerAreaCode });
        }

        #endregion

        #region Check-point logs

        public bool EditFingerAreaCheckPointLogModel(int actionBy, FingerAreaCheckPointLogModel model)
        {
            // The single model is wrapped in a list so both entry points share one UPDATE.
            return EditFingerAreaCheckPointLogList(actionBy, new List<FingerAreaCheckPointLogModel> { model });
        }

        public bool EditFingerAreaCheckPointLogList(int actionBy, List<FingerAreaCheckPointLogModel> model)
        {
            using (var conn = BranchConnection())
            {
                // Dapper runs the UPDATE once for each list item; ModificationDate comes from the
                // server clock, and a code that matches no row changes nothing.
                conn.Execute("UPDATE FingerAreaCheckPointLogs SET FingerAreaCode=@FingerAreaCode, CheckDateTime=@CheckDateTime, CheckType=@CheckType, ModifiedBy=@ActionBy, ModificationDate=GETDATE() WHERE FingerAreaCheckPointLogCode=@FingerAreaCheckPointLogCode",
                    model.Select(m => new { m.FingerAreaCode, m.CheckDateTime, m.CheckType, ActionBy = actionBy, m.FingerAreaCheckPointLogCode }).ToList());
                // Returns true whenever no exception is thrown, including for an empty list or
                // codes that matched no row.
                return true;
            }
        }

        /// <summary>
        /// Stores the check-in and returns its code; a user attending by project also gets a
        /// log-in row (FingerAreaLogs) for it.
        /// </summary>
        public int AddFingerAreaCheckPointLogModel(FingerAreaCheckPointLogModel model, int actionBy, bool userAttendanceByProject)
        {
            using (var conn = BranchConnection())
            {
                // The INSERT and SELECT SCOPE_IDENTITY run in one batch, so the code read is the
                // identity of this insert and not one made in another scope.
                int code = conn.ExecuteScalar<int>(
                    "INSERT INTO FingerAreaCheckPointLogs (EmployeeCode, FingerAreaCode, CheckDateTime, Latitude, Longitude, CheckType, DeviceId, CreatedBy, CreationDate) " +
                    "VALUES (@EmployeeCode, @FingerAreaCode, @CheckDateTime, @Latitude, @Longitude, @CheckType, @DeviceId, @ActionBy, GETDATE()); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                    new { model.EmployeeCode, model.FingerAreaCode, model.CheckDateTime, model.Latitude, model.Longitude, model.CheckType, model.DeviceId, ActionBy = actionBy });
                // The log-in row is inserted over a separate connection after the check-in
                // statement has already taken effect, so a failure there leaves the check-in
                // stored.
                if (userAttendanceByProject)
                    AddFingerAreaProjectLogIn(code);
                return code;
            }
        }

        public List<EmployeeFingerAreaPointgModel> GetEmployeeFingerAreaPoint(EmployeeFingerAreaPointSearchDto search)
        {
            using (var conn = BranchConnection())
            {
                // Language is 1 for Arabic and 2 otherwise, which picks Arabic_Name or Name for
                // the area. Each filter is switched off by its IS NULL test when null, and dates
                // compare by day only, so a ToDate keeps every check made on that day, whatever
                // its time. The LEFT JOIN keeps checks without an area, with a null name, while
                // the INNER JOIN drops checks whose employee has no Employees row.
                return conn.Query<EmployeeFingerAreaPointgModel>(
                    "SELECT l.FingerAreaCheckPointLogCode, l.FingerAreaCode, l.EmployeeCode, l.CheckDateTime, e.Name AS EmployeeNameEn, e.Arabic_Name AS EmployeeNameAr, e.PositionCode, " +
                    "CASE WHEN @Language = 1 THEN a.Arabic_Name ELSE a.Name END AS FingerAreaName " +
                    "FROM FingerAreaCheckPointLogs l INNER JOIN Employees e ON e.EmployeeCode = l.EmployeeCode LEFT JOIN FingerArea a ON a.FingerAreaCode = l.FingerAreaCode " +
                    "WHERE (@EmployeeCode IS NULL OR l.EmployeeCode=@EmployeeCode) AND (@FingerAreaCode IS NULL OR l.FingerAreaCode=@FingerAreaCode) " +
                    "AND (@FromDate IS NULL OR CONVERT(DATE, l.CheckDateTime) >= CONVERT(DATE, @FromDate)) AND (@ToDate IS NULL OR CONVERT(DATE, l.CheckDateTime) <= CONVERT(DATE, @ToDate)) ORDER BY l.CheckDateTime",
                    new { Language = AppConfiguration.CurrentLanguage == Languages.Arabic ? 1 : 2, search.EmployeeCode, search.FingerAreaCode, search.FromDate, search.ToDate }).ToList();
            }
        }

        /// <summary>
        /// Check-ins made outside every finger area.
        /// </summary>
        public List<EmployeeFingerAreaPointgModel> GetEmployeeFingerPrintOutSideArea(RequestSearchModel search)
        {
            using (var conn = BranchConnection())
            {
                // A check counts as outside when its FingerAreaCode is null; the search's
                // SrchEmployeeCode, SrchFromDate and SrchToDate are each ignored when null, and
                // the dates compare by day only.
                return conn.Query<EmployeeFingerAreaPointgModel>(
                    "SELECT l.FingerAreaCheckPointLogCode, l.EmployeeCode, l.CheckDateTime, e.Name AS EmployeeNameEn, e.Arabic_Name AS EmployeeNameAr, e.PositionCode " +
                    "FROM FingerAreaCheckPointLogs l INNER JOIN Employees e ON e.EmployeeCode = l.EmployeeCode WHERE l.FingerAreaCode IS NULL " +
                    "AND (@EmployeeCode IS NULL OR l.EmployeeCode=@EmployeeCode) AND (@FromDate IS NULL OR CONVERT(DATE, l.CheckDateTime) >= CONVERT(DATE, @FromDate)) " +
                    "AND (@ToDate IS NULL OR CONVERT(DATE, l.CheckDateTime) <= CONVERT(DATE, @ToDate)) ORDER BY l.CheckDateTime",
                    new { EmployeeCode = search.SrchEmployeeCode, FromDate = search.SrchFromDate, ToDate = search.SrchToDate }).ToList();
            }
        }

        public int? GetFingerAreaCode(int fingerAreaCheckPointLogCode)
        {
            using (var conn = BranchConnection())
            {
                // Returns null both when the log does not exist and when it has no area.
                return conn.ExecuteScalar<int?>("SELECT FingerAreaCode FROM FingerAreaCheckPointLogs WHERE FingerAreaCheckPointLogCode=@Code", new { Code = fingerAreaCheckPointLogCode });
            }
        }

        public void updateFingerReaCodeInFingerAreaCheckPointLogs(FingerAreaCustomeDataModel model)
        {
            using (var conn = BranchConnection())
            {
                // Only the area column changes; the audit columns ModifiedBy and ModificationDate
                // stay as they were.
                conn.Execute("UPDATE FingerAreaCheckPointLogs SET FingerAreaCode=@FingerAreaCode WHERE FingerAreaCheckPointLogCode=@FingerAreaCheckPointLogCode",
                    new { model.FingerAreaCode, model.FingerAreaCheckPointLogCode });
            }
        }

        public int DeleteFingerAreaCheckPointLog(int fingerAreaLogId)
        {
            using (var conn = BranchConnection())
            {
                // Returns the number of rows deleted, 0 for an unknown code; FingerAreaLogs rows
                // that point at the check are not touched here.
                return conn.Execute("DELETE FROM FingerAreaCheckPointLogs WHERE FingerAreaCheckPointLogCode=@Code", new { Code = fingerAreaLogId });
            }
        }

        #endregion

        #region Log-ins by project

        public bool SaveFingerAreaLogInProjects(FingerAreaLogsModel fingerAreaLogs, int actionBy)
        {
            using (var conn = BranchConnection())
            {
                // The project update and the unit inserts are separate commands that each take
                // effect on their own; existing unit rows are kept, so saving again with units
                // adds to them instead of replacing them.
                conn.Execute("UPDATE FingerAreaLogs SET FingerAreaProjectsCode=@FingerAreaProjectsCode, ModifiedBy=@ActionBy WHERE FingerAreaLogId=@FingerAreaLogId",
                    new { fingerAreaLogs.FingerAreaProjectsCode, ActionBy = actionBy, fingerAreaLogs.FingerAreaLogId });
                // A null or empty unit list skips the insert.
                if (fingerAreaLogs.FingerAreaLogUnits != null && fingerAreaLogs.FingerAreaLogUnits.Count > 0)
                {
                    conn.Execute("INSERT INTO FingerAreaLogUnits (FingerAreaLogId, FingerAreaUnitCode) VALUES (@FingerAreaLogId, @FingerAreaUnitCode)",
                        fingerAreaLogs.FingerAreaLogUnits.Select(u => new { fingerAreaLogs.FingerAreaLogId, u.FingerAreaUnitCode }).ToList());
                }
                // Returns true whenever no exception is thrown, even when no FingerAreaLogs row
                // had the id.
                return true;
            }
        }

        /// <summary>
        /// The employee's log-ins of the day (today when no date is given).
        /// </summary>
        public List<FingerAreaLogsReturnLogInModel> GetFingerAreaLogInDuringDay(int? employeeCode, DateTime? Date)
        {
            using (var conn = BranchConnection())
            {
                // The join is on LoginId, so each row's CheckDateTime is that log's log-in time; a
                // null employee returns every employee's log-ins of the day, and the default
                // DateTime.Today is the server's local date.
                return conn.Query<FingerAreaLogsReturnLogInModel>(
                    "SELECT f.FingerAreaLogId, f.LoginId, f.LogoutId, f.FingerAreaProjectsCode, l.CheckDateTime FROM FingerAreaLogs f " +
                    "INNER JOIN FingerAreaCheckPointLogs l ON l.FingerAreaCheckPointLogCode = f.LoginId " +
                    "WHERE (@EmployeeCode IS NULL OR l.EmployeeCode=@EmployeeCode) AND CONVERT(DATE, l.CheckDateTime) = CONVERT(DATE, @Date) ORDER BY l.CheckDateTime",
                    new { EmployeeCode = employeeCode, Date = Date ?? DateTime.Today }).ToList();
            }
        }

        public bool UpdateFingerAreaLogout(int fingerAreaLogId, int logoutId)
        {
            using (var conn = BranchConnection())
            {
                // Returns true only when a log row with the id existed and was updated.
                return conn.Execute("UPDATE FingerAreaLogs SET LogoutId=@LogoutId WHERE FingerAreaLogId=@FingerAreaLogId",
                    new { LogoutId = logoutId, FingerAreaLogId = fingerAreaLogId }) > 0;
            }
        }

        /// <summary>
        /// Stores the hours between the log-in and log-out of the log, split over its units.
        /// </summary>
        public void UpdateCostSplitHours(int fingerAreaLogId)
        {
            using (var conn = BranchConnection())
            {
                // Needs the log-out set through UpdateFingerAreaLogout and the units saved first.
                // Example: a log-in at 08:00 and a log-out at 12:30 give 270 minutes, 270 / 60.0 =
                // 4.5 hours, and with 3 unit rows each share is 1.5. With no unit rows NULLIF
                // makes the divisor null, so the value becomes null instead of raising a
                // divide-by-zero error. The inner joins make a log without a log-out update
                // nothing, and DATEDIFF counts minute boundaries, so seconds are dropped.
                conn.Execute(
                    "UPDATE f SET CostSplitHours = DATEDIFF(MINUTE, li.CheckDateTime, lo.CheckDateTime) / 60.0 / NULLIF((SELECT COUNT(1) FROM FingerAreaLogUnits u WHERE u.FingerAreaLogId = f.FingerAreaLogId), 0) " +
                    "FROM FingerAreaLogs f INNER JOIN FingerAreaCheckPointLogs li ON li.FingerAreaCheckPointLogCode = f.LoginId " +
                    "INNER JOIN FingerAreaCheckPointLogs lo ON lo.FingerAreaCheckPointLogCode = f.LogoutId WHERE f.FingerAreaLogId=@FingerAreaLogId",
                    new { FingerAreaLogId = fingerAreaLogId });
            }
        }

        public int? AddFingerAreaProjectLogIn(int loginId)
        {
            using (var conn = BranchConnection())
            {
                // Only LoginId is written and the new log id is returned; the project, units and
                // log-out are filled in later by SaveFingerAreaLogInProjects and
                // UpdateFingerAreaLogout.
                return conn.ExecuteScalar<int?>("INSERT INTO FingerAreaLogs (LoginId) VALUES (@LoginId); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                    new { LoginId = loginId });
            }
        }

        /// <summary>
        /// The open log-in (no log-out yet) of the employee on the date, null when none.
        /// </summary>
        public int? EmpHaveFingerPrintInNotClosed(int employeeCode, DateTime srchDate)
        {
            using (var conn = BranchConnection())
            {
                // When the day has several open log-ins, the one with the latest log-in time is
                // returned.
                return conn.ExecuteScalar<int?>(
                    "SELECT TOP 1 f.FingerAreaLogId FROM FingerAreaLogs f INNER JOIN FingerAreaCheckPointLogs l ON l.FingerAreaCheckPointLogCode = f.LoginId " +
                    "WHERE l.EmployeeCode=@EmployeeCode AND f.LogoutId IS NULL AND CONVERT(DATE, l.CheckDateTime) = CONVERT(DATE, @Date) ORDER BY l.CheckDateTime DESC",
                    new { EmployeeCode = employeeCode, Date = srchDate });
            }
        }

        #endregion

        #region Mobile devices

        public MobileDeviceModel GetMobileDeviceBySecurityUserCode(int securityUserCode)
        {
            using (var conn = BranchConnection())
            {
                // SELECT * is mapped by column name onto MobileDeviceModel; the result is null
                // when the user has no device row.
                return conn.Query<MobileDeviceModel>("SELECT TOP 1 * FROM FingerAreaMobileDevices WHERE SecurityUserCode=@SecurityUserCode",
                    new { SecurityUserCode = securityUserCode }).FirstOrDefault();
            }
        }

        /// <summary>
        /// Binds the device to the user: the user's stored device is replaced.
        /// </summary>
        public void SaveMobileDeviceId(MobileDeviceModel mobileDevice)
        {
            using (var conn = BranchConnection())
            {
                // Both statements run in one batch over one connection and leave the user with
                // just this device row; rows that bind the same DeviceId to other users are not
                // touched.
                conn.Execute("DELETE FROM FingerAreaMobileDevices WHERE SecurityUserCode=@SecurityUserCode; " +
                    "INSERT INTO FingerAreaMobileDevices (DeviceId, SecurityUserCode, CreationDate) VALUES (@DeviceId, @SecurityUserCode, GETDATE())",
                    new { mobileDevice.DeviceId, mobileDevice.SecurityUserCode });
            }
        }

        public bool MobileDeviceIsExist(string deviceId)
        {
            using (var conn = BranchConnection())
            {
                // Returns true when the device is bound to any user at all.
                return conn.ExecuteScalar<int>("SELECT COUNT(1) FROM FingerAreaMobileDevices WHERE DeviceId=@DeviceId", new { DeviceId = deviceId }) > 0;
            }
        }

        /// <summary>
        /// The user the device is bound to, 0 when none.
        /// </summary>
        public int MobileDeviceSecuirtyUserCode(string deviceId)
        {
            using (var conn = BranchConnection())
            {
                // ExecuteScalar yields null when no row matches, and that becomes 0.
                return conn.ExecuteScalar<int?>("SELECT TOP 1 SecurityUserCode FROM FingerAreaMobileDevices WHERE DeviceId=@DeviceId", new { DeviceId = deviceId }) ?? 0;
            }
        }

        #endregion

        public void Dispose()
        {
            // Clearing the field after disposing makes a second Dispose call do nothing; the
            // branch connections need nothing here because each using already disposes its own.
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }
    }
}
