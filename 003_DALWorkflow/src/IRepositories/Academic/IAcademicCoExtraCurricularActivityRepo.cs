using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;

namespace DAL.Workflow.IRepositories.Academic
{
    /// <summary>
    /// Master requests that carry an Academic_CoExtraCurricularActivity detail. The detail is added and edited on its own;
    /// Remove takes the master request.
    /// </summary>
    public interface IAcademicCoExtraCurricularActivityRepo : IMasterRequestCommonRepo
    {
        PagingResult<WfMasterRequest> GetRequestsByType(RequestSearchModel search, int activityType);
        void Add(Academic_CoExtraCurricularActivity entity);
        void Edit(Academic_CoExtraCurricularActivity entity);
    }
}
