/*
 * Repository for co- and extra-curricular activity requests on the shared academic request base,
 * which receives the master request's AcademicCoExtraCurricularActivity navigation. It adds a
 * search by activity type.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicCoExtraCurricularActivityRepo : AcademicRequestRepo<Academic_CoExtraCurricularActivity>, IAcademicCoExtraCurricularActivityRepo
    {
        public AcademicCoExtraCurricularActivityRepo(WorkflowContext context) : base(context, m => m.AcademicCoExtraCurricularActivity)
        {
        }

        /// <summary>
        /// Passes the base search a predicate comparing the activity detail's
        /// CurricularActivityTypeCode with activityType. For example, activityType 3 keeps only
        /// masters whose detail has code 3, returned as one page.
        /// </summary>
        public PagingResult<WfMasterRequest> GetRequestsByType(RequestSearchModel search, int activityType)
        {
            return GetRequestsByType(search, m => m.AcademicCoExtraCurricularActivity.CurricularActivityTypeCode == activityType);
        }
    }
}
