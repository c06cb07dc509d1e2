/*
 * Treats these requests as master requests with an AcademicStructInstCapBuildExpansion detail and
 * reuses the shared search, load, edit and remove logic. GetRequestsByType narrows the searched,
 * paged results to details with the given ActivityTypeCode.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicStructInstCapBuildExpansionRepo : AcademicRequestRepo<Academic_StructInstCapBuildExpansion>, IAcademicStructInstCapBuildExpansionRepo
    {
        public AcademicStructInstCapBuildExpansionRepo(WorkflowContext context) : base(context, m => m.AcademicStructInstCapBuildExpansion)
        {
        }

        public PagingResult<WfMasterRequest> GetRequestsByType(RequestSearchModel search, int activityTypeCode)
        {
            return GetRequestsByType(search, m => m.AcademicStructInstCapBuildExpansion.ActivityTypeCode == activityTypeCode);
        }
    }
}
