/*
 * Job offer request repository built on MasterRequestDetailRepo with JobOfferRequest as the
 * detail, adding a search by offer, job and foreigner user.
 */
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories.RecruitRequests;
using DALTATO.ExtensionMethods;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class JobOfferRequestRepo : MasterRequestDetailRepo<JobOfferRequest>, IJobOfferRequestRepo<JobOfferRequest>
    {
        public JobOfferRequestRepo(WorkflowContext context) : base(context, p => p.JobOfferRequest)
        {
        }

        /// <summary>
        /// Each filter is tied to whether its argument has a value, so passing only jobOfferCode
        /// narrows by that code alone. The results carry their signatures and come newest first as
        /// a materialized list.
        /// </summary>
        public List<WfMasterRequest> GetByJobOffer(int? jobOfferCode, int? recruitJobCode, int? foreignerUserCode)
        {
            return Requests().Include(p => p.WfMasterRequestsSignatures)
                .WhereIf(jobOfferCode.HasValue, p => p.JobOfferRequest.JobOfferCode == jobOfferCode)
                .WhereIf(recruitJobCode.HasValue, p => p.JobOfferRequest.RecruitJobCode == recruitJobCode)
                .WhereIf(foreignerUserCode.HasValue, p => p.ForeignerUserCode == foreignerUserCode)
                .OrderByDescending(p => p.MasterRequestCode).ToList();
        }
    }
}
