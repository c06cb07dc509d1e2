/*
 * Declares loading a transfer request's master record by id and editing the TransferRequest
 * entity.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface ITransferRequestFromDepartmentRepo
    {
        WfMasterRequest GetById(int id);
        void Edit(TransferRequest entity);
    }
}
