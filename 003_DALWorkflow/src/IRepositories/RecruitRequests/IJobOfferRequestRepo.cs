using System.Collections.Generic;
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface IJobOfferRequestRepo<TJobOfferRequest> : IMasterRequestDetailRepo<TJobOfferRequest> where TJobOfferRequest : class
    {
        /// <summary>
        /// The tracked job offer requests (with detail and signatures) matching the given codes,
        /// newest first; a null code matches all.
        /// </summary>
        List<WfMasterRequest> GetByJobOffer(int? jobOfferCode, int? recruitJobCode, int? foreignerUserCode);
    }
}
