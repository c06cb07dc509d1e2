/*
 * Resolves branch details, a client's branch list and a branch's country code asynchronously, and
 * returns the ERP client connection string synchronously.
 */
using DAL.Workflow.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DAL.Workflow.IRepositories
{
    public interface ITenantResolver
    {
        Task<BranchModel> GetBranchAsync(int branchId);
        Task<List<BranchModel>> GetBranchLstAsync(int clientCode);
        Task<string> GetCountryCodeAsync(int branchId);
        string GetErpClientConnection();
    }
}
