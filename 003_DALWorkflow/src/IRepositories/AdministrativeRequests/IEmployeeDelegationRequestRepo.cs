/*
 * Declares reads and writes for employee delegation requests, including mapping a delegation id to
 * its master request code.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IEmployeeDelegationRequestRepo
    {
        /// <summary>
        /// The master request with its delegation row.
        /// </summary>
        WfMasterRequest GetById(int id);
        WfMasterRequest GetEmployeeDelegationRequest(int masterRequestCode);
        void Add(EmployeeDelegationRequest entity);
        void Remove(EmployeeDelegationRequest entity);
        /// <summary>
        /// Maps a delegation row id back to the master request code it belongs to.
        /// </summary>
        int GetMasterRequestCodeByDelegationId(int delegationId);
    }
}
