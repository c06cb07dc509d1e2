/*
 * Contract for contract-renewal requests: GetById returns the master request rather than the
 * renewal detail, and Edit saves the renewal detail.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface IRenewContractRequestRepo
    {
        WfMasterRequest GetById(int id);
        void Edit(RenewContractRequest entity);
    }
}
