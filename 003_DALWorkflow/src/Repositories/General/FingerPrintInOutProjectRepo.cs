/*
 * Records attendance check-ins and check-outs with Dapper on the EF Core context's own connection.
 * Each statement receives the context's current transaction when one is open, so these raw writes
 * commit or roll back with the unit of work's other changes; with none open they run on their own.
 * A check-in is a FingerAreaCheckPointLogs row, and by-project attendance adds a FingerAreaLogs
 * row pointing to it by LoginId, with unit and task rows beneath. A check-out is a second
 * checkpoint row whose code is stored as LogoutId on the project log, and removal walks this
 * structure from the leaves up.
 */
using Dapper;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.General;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System.Linq;

namespace DAL.Workflow.Repositories.General
{
    /// <summary>
    /// Check-ins and check-outs in the projects of a finger area (FingerAreaCheckPointLogs and
    /// their project logs FingerAreaLogs), on the context's connection and transaction.
    /// </summary>
    public class FingerPrintInOutProjectRepo : IFingerPrintInOutProjectRepo
    {
        private readonly WorkflowContext _context;

        public FingerPrintInOutProjectRepo(WorkflowContext context)
        {
            _context = context;
        }

        public int AddFingerPrintInProject(int actionBy, FingerPrintInProjectModel model, bool userAttendanceByProject)
        {
            var connection = _context.Database.GetDbConnection();
            var transaction = _context.Database.CurrentTransaction?.GetDbTransaction();

            // SCOPE_IDENTITY in the same batch returns the identity this insert just generated,
            // not one made by a trigger or another session, and that value becomes the returned
            // check-in code.
            int logInId = connection.QuerySingle<int>(
                "INSERT INTO FingerAreaCheckPointLogs (EmployeeCode, CheckDateTime, FingerAreaCode, AddBy) VALUES (@EmployeeCode, @CheckDateTime, @FingerAreaCode, @ActionBy); SELECT CAST(SCOPE_IDENTITY() AS int);",
                new { model.EmployeeCode, model.CheckDateTime, model.FingerAreaCode, ActionBy = actionBy }, transaction);

            // Without by-project attendance only the checkpoint row is written, and the model's
            // project, unit and task codes are ignored.
            if (userAttendanceByProject)
            {
                int fingerAreaLogId = connection.QuerySingle<int>(
                    "INSERT INTO FingerAreaLogs (LoginId, FingerAreaProjectsCode) VALUES (@LoginId, @FingerAreaProjectsCode); SELECT CAST(SCOPE_IDENTITY() AS int);",
                    new { LoginId = logInId, model.FingerAreaProjectsCode }, transaction);

                if (model.FingerAreaUnitsCodeLst != null && model.FingerAreaUnitsCodeLst.Count > 0)
                {
                    // Dapper runs the insert once for each element of the list, so three unit
                    // codes give three rows under the same project log.
                    connection.Execute("INSERT INTO FingerAreaLogUnits (FingerAreaLogId, FingerAreaUnitCode) VALUES (@FingerAreaLogId, @FingerAreaUnitCode)",
                        model.FingerAreaUnitsCodeLst.Select(code => new { FingerAreaLogId = fingerAreaLogId, FingerAreaUnitCode = code }).ToList(), transaction);
                }
                if (model.PositionTasksCodeLst != null && model.PositionTasksCodeLst.Count > 0)
                {
                    connection.Execute("INSERT INTO FingerAreaLogTasks (FingerAreaLogId, PositionTasksCode) VALUES (@FingerAreaLogId, @PositionTasksCode)",
                        model.PositionTasksCodeLst.Select(code => new { FingerAreaLogId = fingerAreaLogId, PositionTasksCode = code }).ToList(), transaction);
                }
            }

            // Check-out and removal take this checkpoint code as LogInId, not the project log
            // code.
            return logInId;
        }

        public int SaveFingerPrintOutProject(int actionBy, FingerPrintOutProjectModel model)
        {
            var connection = _context.Database.GetDbConnection();
            var transaction = _context.Database.CurrentTransaction?.GetDbTransaction();

            // The check-out is recorded for the same employee and finger area as its check-in.
            int logOutId = connection.QuerySingle<int>(
                "INSERT INTO FingerAreaCheckPointLogs (EmployeeCode, CheckDateTime, FingerAreaCode, AddBy) SELECT EmployeeCode, @CheckDateTimeOut, FingerAreaCode, @ActionBy FROM FingerAreaCheckPointLogs WHERE FingerAreaCheckPointLogCode = @LogInId; SELECT CAST(SCOPE_IDENTITY() AS int);",
                new { model.CheckDateTimeOut, ActionBy = actionBy, model.LogInId }, transaction);

            // Links the check-out to every project log of the check-in. When the check-in had no
            // project log, nothing is updated and the check-out exists only as a checkpoint row.
            connection.Execute("UPDATE FingerAreaLogs SET LogoutId = @LogoutId WHERE LoginId = @LoginId",
                new { LogoutId = logOutId, LoginId = model.LogInId }, transaction);

            return logOutId;
        }

        public FingerPrintInProjectModel GetFingerPrintInProject(int logInId)
        {
            var connection = _context.Database.GetDbConnection();
            var transaction = _context.Database.CurrentTransaction?.GetDbTransaction();

            // The LEFT JOIN keeps a check-in that has no project log and gives it a null project
            // code. If several project logs share the LoginId, only the first row is taken.
            var model = connection.QueryFirstOrDefault<FingerPrintInProjectModel>(
                "SELECT l.EmployeeCode, l.CheckDateTime, l.FingerAreaCode, f.FingerAreaProjectsCode FROM FingerAreaCheckPointLogs l LEFT JOIN FingerAreaLogs f ON f.LoginId = l.FingerAreaCheckPointLogCode WHERE l.FingerAreaCheckPointLogCode = @LogInId",
                new { LogInId = logInId }, transaction);
            if (model == null)
                return null;

            // When no project log or child rows exist, both lists come back empty rather than
            // null.
            model.FingerAreaUnitsCodeLst = connection.Query<int>(
                "SELECT u.FingerAreaUnitCode FROM FingerAreaLogUnits u INNER JOIN FingerAreaLogs f ON f.FingerAreaLogId = u.FingerAreaLogId WHERE f.LoginId = @LogInId",
                new { LogInId = logInId }, transaction).ToList();
            model.PositionTasksCodeLst = connection.Query<int>(
                "SELECT t.PositionTasksCode FROM FingerAreaLogTasks t INNER JOIN FingerAreaLogs f ON f.FingerAreaLogId = t.FingerAreaLogId WHERE f.LoginId = @LogInId",
                new { LogInId = logInId }, transaction).ToList();
            return model;
        }

        public int RemoveFingerPrintInProject(int logInId)
        {
            var connection = _context.Database.GetDbConnection();
            var transaction = _context.Database.CurrentTransaction?.GetDbTransaction();
            // Read before the deletes below, because the LogoutId values live on the
            // FingerAreaLogs rows that are about to go.
            var logOutIds = connection.Query<int>("SELECT LogoutId FROM FingerAreaLogs WHERE LoginId = @LogInId AND LogoutId IS NOT NULL",
                new { LogInId = logInId }, transaction).ToList();

            // Children are deleted first (units, tasks, project logs, then checkpoint rows), so no
            // remaining row points at a deleted parent.
            int count = connection.Execute("DELETE FROM FingerAreaLogUnits WHERE FingerAreaLogId IN (SELECT FingerAreaLogId FROM FingerAreaLogs WHERE LoginId = @LogInId)", new { LogInId = logInId }, transaction);
            count += connection.Execute("DELETE FROM FingerAreaLogTasks WHERE FingerAreaLogId IN (SELECT FingerAreaLogId FROM FingerAreaLogs WHERE LoginId = @LogInId)", new { LogInId = logInId }, transaction);
            count += connection.Execute("DELETE FROM FingerAreaLogs WHERE LoginId = @LogInId", new { LogInId = logInId }, transaction);
            // Removes the check-in and any check-outs gathered above. Dapper expands the list into
            // an IN clause, and an empty list adds no rows.
            count += connection.Execute("DELETE FROM FingerAreaCheckPointLogs WHERE FingerAreaCheckPointLogCode = @LogInId OR FingerAreaCheckPointLogCode IN @LogOutIds",
                new { LogInId = logInId, LogOutIds = logOutIds }, transaction);
            // The sum of rows deleted across all four tables, which is 0 when the check-in did not
            // exist.
            return count;
        }
    }
}
