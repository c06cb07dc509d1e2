/*
 * Hands out connection strings for the branch, log, ERP client and payroll databases.
 */
namespace DAL.Workflow.ApplicationContext
{
    public interface IConnectionService
    {
        string GetBranchConnection();
        string GetLogConnection();
        string GetErpClientConnection();
        string GetPayrollConnection();
    }
}
