/*
 * Declares how workflow requests are pushed to a payroll database. Both the workflow-side and the
 * payroll connection strings are passed on each call. There is a general entry point keyed by
 * request type, in a value-returning and a void form, and one method per request kind. The
 * per-kind methods take the request id by ref, so callers must pass an assignable variable that
 * the implementation can read and overwrite.
 */
namespace DAL.Workflow.IRepositories
{
    public interface ISyncWithPayRollRepo : System.IDisposable
    {
        /// <summary>
        /// Returns a long, while SyncRequestWithPayRoll below returns nothing and lets requestId
        /// default to 0.
        /// </summary>
        long SyncWithPayRoll(int requestType, string connectionString, string payrollConnectionString, byte mainType, long requestId);
        void SyncRequestWithPayRoll(int requestType, string connectionString, string payrollConnectionString, byte mainType, long requestId = 0);

        /// Payroll Sync
        void SyncPermissionRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, byte mainType, ref long permissionRequestId);

        /// <summary>
        /// Unlike the neighbouring methods, its ref value is named unitNumber rather than a request
        /// id.
        /// </summary>
        void SyncVacationRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, byte mainType, ref long unitNumber);
        void SyncOverTimeRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, byte mainType, ref long overTimeRequestId);
        void SyncOverTimeFinalRequestWithPayRoll
            (string branchConnectionString, string payrollConnectionString, byte mainType, ref long overTimeRequestId);
        /// <summary>
        /// The remaining methods take no mainType, only the two connection strings and the ref id.
        /// </summary>
        void SyncFingerPrintRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long fingerPrintRequestId);
        void SyncCompensationRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long compensationRequestForADayOfRestId);
        void SyncCompensationFinalRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long compensationRequestForADayOfRestId);
        /// <summary>
        /// Names its first argument connectionString rather than branchConnectionString, as do the
        /// resignation and symphony overtime methods.
        /// </summary>
        void SyncLoanRequestWithPayRoll(string connectionString, string payrollConnectionString, ref long loanRequestId);

        void SyncPenaltyRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long penaltyRequestId);
        void SyncPromotionRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long promotionRequestId);
        void SyncAirTicketRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long airTicketRequestCode);
        void SyncNewHireRequestWithPayRoll(string branchConnectionString, string payrollConnectionString, ref long newHireRequestCode);
        void SyncResignationRequestWithPayRoll(string connectionString, string payrollConnectionString, ref long resignationRequestId);
        void SyncOverTimeSymphonyRequestWithPayRoll(string connectionString, string payrollConnectionString, ref long overTimeRequestId);
    }
}
