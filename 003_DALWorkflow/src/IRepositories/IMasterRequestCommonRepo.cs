/*
 * Access to workflow master requests that works for any request type: a paged search, fetch by id
 * in three forms, and removal.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;

namespace DAL.Workflow.IRepositories
{
    public interface IMasterRequestCommonRepo
    {
        PagingResult<WfMasterRequest> GetAll(RequestSearchModel search);
        WfMasterRequest GetById(int id);
        WfMasterRequest GetDetails(int id);
        WfMasterRequest GetWithOutSigById(int id);

        void Remove(WfMasterRequest entity);
    }
}
