/*
 * Treats sponsor requests as master requests with an AcademicSponser detail and reuses the shared
 * search, load, edit and remove logic. GetRequestsByType keeps only searched requests whose detail
 * has the given FundStatusCode.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicSponserRepo : AcademicRequestRepo<Academic_Sponser>, IAcademicSponserRepo
    {
        public AcademicSponserRepo(WorkflowContext context) : base(context, m => m.AcademicSponser)
        {
        }

        public PagingResult<WfMasterRequest> GetRequestsByType(RequestSearchModel search, int fundStatusCode)
        {
            return GetRequestsByType(search, m => m.AcademicSponser.FundStatusCode == fundStatusCode);
        }
    }
}
