using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;

namespace DAL.Workflow.IRepositories
{
    /// <summary>
    /// Data access for the master requests that carry a detail row of TDetail.
    /// </summary>
    public interface IMasterRequestDetailRepo<TDetail> where TDetail : class
    {
        PagingResult<WfMasterRequest> GetAll(RequestSearchModel search);
        /// <summary>
        /// The tracked request with its detail and signatures; null when it does not exist.
        /// </summary>
        WfMasterRequest GetById(int id);
        WfMasterRequest GetDetails(int id);
        WfMasterRequest GetWithOutSigById(int id);
        /// <summary>
        /// Stages the request's detail as changed, under the request's code.
        /// </summary>
        void Edit(WfMasterRequest entity);
    }
}
