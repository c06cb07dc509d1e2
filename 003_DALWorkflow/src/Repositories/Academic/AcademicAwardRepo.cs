/*
 * Repository for award requests on the shared academic request base, which receives the
 * AcademicAward navigation of the master request. It adds a search by award type.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicAwardRepo : AcademicRequestRepo<Academic_Award>, IAcademicAwardRepo
    {
        public AcademicAwardRepo(WorkflowContext context) : base(context, m => m.AcademicAward)
        {
        }

        /// <summary>
        /// Passes the base search a predicate that keeps masters whose award detail has
        /// AwardTypeCode equal to awardType, and returns a page of master requests.
        /// </summary>
        public PagingResult<WfMasterRequest> GetRequestsByType(RequestSearchModel search, int awardType)
        {
            return GetRequestsByType(search, m => m.AcademicAward.AwardTypeCode == awardType);
        }
    }
}
