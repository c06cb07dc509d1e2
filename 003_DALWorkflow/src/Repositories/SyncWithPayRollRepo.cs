/*
 * Copies one request row at a time from a branch database into the payroll database, over Dapper
 * connections opened one after the other. Every public sync method passes a fixed table name and
 * the MasterRequestCode key column to CopyRow. CopyRow reads the branch row, then updates the
 * payroll row with the same key or inserts it with that same key value. The per-table methods let
 * any database error reach their caller. SyncRequestWithPayRoll instead records the error message
 * in the branch database. Dispose releases the WorkflowContext given at construction.
 */
using Dapper;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Copies approved requests from the branch database into the payroll database: the row of the
    /// request's table is inserted there, or updated when the payroll already holds it.
    /// </summary>
    public class SyncWithPayRollRepo : ISyncWithPayRollRepo
    {
        /// <summary>
        /// Dispose disposes this context and sets the field to null, so a second Dispose returns at
        /// once.
        /// </summary>
        private WorkflowContext _context;

        public SyncWithPayRollRepo(WorkflowContext context)
        {
            _context = context;
        }

        public long SyncWithPayRoll(int requestType, string connectionString, string payrollConnectionString, byte mainType, long requestId)
        {
            // Returns the key it was given. CopyRow hands back id unchanged whether it inserted,
            // updated or found no branch row, so the return value does not tell these cases apart.
            return CopyRow(connectionString, payrollConnectionString, "WF_MasterRequests", "MasterRequestCode", requestId);
        }

        /// <summary>
        /// Runs on a background thread: a failure is logged in SyncLogException (the sync log
        /// screen 15614) rather than ending the process.
        /// </summary>
        public void SyncRequestWithPayRoll(int requestType, string connectionString, string payrollConnectionString, byte mainType, long requestId = 0)
        {
            // A failure on either connection ends up in the catch. Only the exception's message is
            // kept, not its type or stack trace.
            try
            {
                CopyRow(connectionString, payrollConnectionString, "WF_MasterRequests", "MasterRequestCode", requestId);
            }
            catch (Exception ex)
            {
                // The log row goes to the branch database through connectionString, the same
                // database the copy read from. With the default requestId of 0, the copy looks up
                // MasterRequestCode 0 and the log records 0. If this insert also fails, its
                // exception leaves the method uncaught. CreationDate is the local time of the
                // machine running the code.
                DALTATO.Dapper.DapperDataLayer.Execute(connectionString,
                    "INSERT INTO SyncLogException (RequestTypeId, RequestCode, ExceptionMessage, CreationDate) VALUES (@RequestTypeId, @RequestCode, @ExceptionMessage, @CreationDate)",
                    new Dictionary<string, object> { { "RequestTypeId", requestType }, { "RequestCode", requestId }, { "ExceptionMessage", ex.Message }, { "CreationDate", DateTime.Now } });
            }
        }

        public void SyncPermissionRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, byte mainType, ref long permissionRequestId)
        {
            // Each ref method assigns CopyRow's result back to its argument. Since CopyRow returns
            // the id it was passed, the caller's variable keeps its value. Errors are not caught
            // here and reach the caller.
            permissionRequestId = CopyRow(branchConnectionString, payrollConnectionString, "WF_PermissionRequest", "MasterRequestCode", permissionRequestId);
        }

        public void SyncVacationRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, byte mainType, ref long unitNumber)
        {
            // unitNumber is used as the MasterRequestCode value of the WF_VacationRequest row to
            // copy.
            unitNumber = CopyRow(branchConnectionString, payrollConnectionString, "WF_VacationRequest", "MasterRequestCode", unitNumber);
        }

        public void SyncOverTimeRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, byte mainType, ref long overTimeRequestId)
        {
            overTimeRequestId = CopyRow(branchConnectionString, payrollConnectionString, "WF_OverTimeRequest", "MasterRequestCode", overTimeRequestId);
        }

        public void SyncOverTimeFinalRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, byte mainType, ref long overTimeRequestId)
        {
            overTimeRequestId = CopyRow(branchConnectionString, payrollConnectionString, "WF_OverTimeRequestFinal", "MasterRequestCode", overTimeRequestId);
        }

        public void SyncFingerPrintRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long fingerPrintRequestId)
        {
            fingerPrintRequestId = CopyRow(branchConnectionString, payrollConnectionString, "WF_FingerPrintRequest", "MasterRequestCode", fingerPrintRequestId);
        }

        public void SyncCompensationRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long compensationRequestForADayOfRestId)
        {
            compensationRequestForADayOfRestId = CopyRow(branchConnectionString, payrollConnectionString, "WF_CompensationRequestForADayOfRest", "MasterRequestCode", compensationRequestForADayOfRestId);
        }

        public void SyncCompensationFinalRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long compensationRequestForADayOfRestId)
        {
            compensationRequestForADayOfRestId = CopyRow(branchConnectionString, payrollConnectionString, "WF_CompensationRequestForADayOfRestFinal", "MasterRequestCode", compensationRequestForADayOfRestId);
        }

        public void SyncLoanRequestWithPayRoll(string connectionString, string payrollConnectionString, ref long loanRequestId)
        {
            // connectionString plays the same part as branchConnectionString in the other methods:
            // it is the database the row is read from.
            loanRequestId = CopyRow(connectionString, payrollConnectionString, "WF_LoanRequest", "MasterRequestCode", loanRequestId);
        }

        public void SyncPenaltyRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long penaltyRequestId)
        {
            penaltyRequestId = CopyRow(branchConnectionString, payrollConnectionString, "WF_PenaltyRequest", "MasterRequestCode", penaltyRequestId);
        }

        public void SyncPromotionRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long promotionRequestId)
        {
            promotionRequestId = CopyRow(branchConnectionString, payrollConnectionString, "WF_PromotionRequest", "MasterRequestCode", promotionRequestId);
        }

        public void SyncAirTicketRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long airTicketRequestCode)
        {
            airTicketRequestCode = CopyRow(branchConnectionString, payrollConnectionString, "WF_AirTicketRequest", "MasterRequestCode", airTicketRequestCode);
        }

        public void SyncNewHireRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long newHireRequestCode)
        {
            newHireRequestCode = CopyRow(branchConnectionString, payrollConnectionString, "WF_NewHireRequest", "MasterRequestCode", newHireRequestCode);
        }

        public void SyncResignationRequestWithPayRoll(string connectionString, string payrollConnectionString, ref long resignationRequestId)
        {
            resignationRequestId = CopyRow(connectionString, payrollConnectionString, "WF_ResignationRequest", "MasterRequestCode", resignationRequestId);
        }

        public void SyncOverTimeSymphonyRequestWithPayRoll(string connectionString, string payrollConnectionString, ref long overTimeRequestId)
        {
            overTimeRequestId = CopyRow(connectionString, payrollConnectionString, "WF_OverTimeSymphonyRequest", "MasterRequestCode", overTimeRequestId);
        }

        /// <summary>
        /// Copies the row with the key from the branch table to the payroll table of the same name
        /// and returns the key; nothing is copied when the branch holds no such row.
        /// </summary>
        private static long CopyRow(string branchConnectionString, string payrollConnectionString, string table, string keyColumn, long id)
        {
            IDictionary<string, object> row;
            // The branch connection is disposed before the payroll connection is created. The two
            // are never open together, and no single transaction covers both the read and the
            // write.
            using (var source = SharedKernel.Global.ConnectionStringData.CreateConnection(branchConnectionString))
            {
                // Dapper's untyped Query returns rows that also implement IDictionary<string,
                // object>, so the cast exposes every column name and value. FirstOrDefault gives
                // null when no row has the key. The table and key column are written into the SQL
                // text, so they must be exact names; the key value travels as the @Id parameter.
                row = (IDictionary<string, object>)source.Query($"SELECT * FROM [{table}] WHERE [{keyColumn}]=@Id", new { Id = id }).FirstOrDefault();
            }
            // A missing branch row is not an error. Nothing reaches the payroll, and the caller
            // gets id back as if the copy had run.
            if (row == null)
                return id;

            // The branch row itself becomes the parameter set, with one parameter per column name.
            // Each column's value can then be referred to as @ColumnName in the statements below,
            // including the key as @MasterRequestCode.
            var parameters = new DynamicParameters(row);
            // The same column list, in the branch SELECT * order, builds both the INSERT names and
            // values, so the two stay aligned.
            var columns = row.Keys.ToList();
            using (var target = SharedKernel.Global.ConnectionStringData.CreateConnection(payrollConnectionString))
            {
                // The existence test uses the key value taken from the branch row, which equals id
                // because the row was found by it. Every branch column must also exist under the
                // same name in the payroll table, or the UPDATE or INSERT fails.
                bool exists = target.ExecuteScalar<int>($"SELECT COUNT(1) FROM [{table}] WHERE [{keyColumn}]=@{keyColumn}", parameters) > 0;
                if (exists)
                {
                    // Example: the row {MasterRequestCode=42, Status=3, Notes='x'} gives the SET
                    // list "[Status]=@Status, [Notes]=@Notes" and the WHERE clause
                    // [MasterRequestCode]=@MasterRequestCode. The key column stays out of SET
                    // because it selects the row.
                    var set = string.Join(", ", columns.Where(c => c != keyColumn).Select(c => $"[{c}]=@{c}"));
                    // A table whose only column is the key leaves SET empty. The UPDATE is then
                    // skipped, because a bare SET is not valid SQL and the payroll row already
                    // holds the key.
                    if (set.Length > 0)
                        target.Execute($"UPDATE [{table}] SET {set} WHERE [{keyColumn}]=@{keyColumn}", parameters);
                }
                else
                {
                    // For the same example, the INSERT lists [MasterRequestCode], [Status],
                    // [Notes] with @MasterRequestCode, @Status, @Notes. The payroll row keeps the
                    // branch key instead of receiving a new one.
                    var names = string.Join(", ", columns.Select(c => $"[{c}]"));
                    var values = string.Join(", ", columns.Select(c => $"@{c}"));
                    // Because the key is inserted explicitly, a table whose key is an identity
                    // column rejects the insert unless IDENTITY_INSERT is on. OBJECTPROPERTY with
                    // 'TableHasIdentity' turns it on only for such tables, and the third statement
                    // turns it off again. All three run as one batch on one connection, because
                    // the setting is per session.
                    target.Execute(
                        $"IF OBJECTPROPERTY(OBJECT_ID(N'[{table}]'), 'TableHasIdentity') = 1 SET IDENTITY_INSERT [{table}] ON; " +
                        $"INSERT INTO [{table}] ({names}) VALUES ({values}); " +
                        $"IF OBJECTPROPERTY(OBJECT_ID(N'[{table}]'), 'TableHasIdentity') = 1 SET IDENTITY_INSERT [{table}] OFF;",
                        parameters);
                }
            }
            // Reached after either write. The value is the argument, not anything read back from
            // the payroll.
            return id;
        }

        /// <summary>
        /// Disposing this repository disposes the context it was given, so any other holder of that
        /// same context loses it as well.
        /// </summary>
        public void Dispose()
        {
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }
    }
}
