using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;

namespace DAL.Workflow.IRepositories.Academic
{
    /// <summary>
    /// Master requests that carry an Academic_Sponser detail. The detail is added and edited on its own;
    /// Remove takes the master request.
    /// </summary>
    public interface IAcademicSponserRepo : IMasterRequestCommonRepo
    {
        PagingResult<WfMasterRequest> GetRequestsByType(RequestSearchModel search, int fundStatusCode);
        void Add(Academic_Sponser entity);
        void Edit(Academic_Sponser entity);
    }
}
