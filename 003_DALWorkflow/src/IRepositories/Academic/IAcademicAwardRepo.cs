using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;

namespace DAL.Workflow.IRepositories.Academic
{
    /// <summary>
    /// Master requests that carry an Academic_Award detail. The detail is added and edited on its own;
    /// Remove takes the master request.
    /// </summary>
    public interface IAcademicAwardRepo : IMasterRequestCommonRepo
    {
        PagingResult<WfMasterRequest> GetRequestsByType(RequestSearchModel search, int awardType);
        void Add(Academic_Award entity);
        void Edit(Academic_Award entity);
    }
}
