using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;

namespace DAL.Workflow.IRepositories.Academic
{
    /// <summary>
    /// Master requests that carry an Academic_StructInstCapBuildExpansion detail. The detail is added and edited on its own;
    /// Remove takes the master request.
    /// </summary>
    public interface IAcademicStructInstCapBuildExpansionRepo : IMasterRequestCommonRepo
    {
        PagingResult<WfMasterRequest> GetRequestsByType(RequestSearchModel search, int activityTypeCode);
        void Add(Academic_StructInstCapBuildExpansion entity);
        void Edit(Academic_StructInstCapBuildExpansion entity);
    }
}
