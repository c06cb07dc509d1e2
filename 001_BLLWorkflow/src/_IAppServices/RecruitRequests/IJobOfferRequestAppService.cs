/*
 * Declares the job offer request contract, addressed both by request id and by job offer code.
 * Besides list, read, save, edit and remove, it has checks that answer whether a job offer can be
 * cancelled, has department approval, or has a pending request for a foreigner user and recruit
 * job. A separate call updates department approval.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.RecruitRequests.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace BLL.Workflow._IAppServices.RecruitRequests
{
    public interface IJobOfferRequestAppService : ILogData, ISendMailData

    {
        List<JobOfferRequestOutPutGridDto> GetAll(JobOfferRequestSearch search);
        WfMasterRequestDto GetById(int id);
        /// <summary>
        /// Returns int?, so a job offer code may map to no request id.
        /// </summary>
        int? GetJobOfferRequestId(int JobOfferCode);
        Task<WfMasterRequestDto> GetByMasterRequestId(int MasterRequestCode);
        WfMasterRequestDto GetWithOutSigById(int id);
        Task Remove(int id, int actionBy);
        WfMasterRequestDto GetDetails(int id);
        Task SaveJobOfferRequest(WfMasterRequestDto masterRequest, long id = 0);
        /// <summary>
        /// Edits by master request code, track code and section code, with the client's date and
        /// time passed in.
        /// </summary>
        Task EditJobOfferRequest(int masterRequestCode, int trackCode, string sectionCode, System.DateTime clientDateTime);

        int UpdateDepartmentApprovalByJobOfferCode(int JobOfferCode);
        JobOfferRequestDto GetJobOffer(int JobOfferCode);
        bool CheckValidToCancel(int JobOfferCode);
        bool CheckDepartmentApproval(int jobOfferCode);
        int GetJobOfferRequestIdByRecruitJobCodeAndForeignerUserCode(int recruitJobCode, int foreignerUserCode);
        bool HasPendingJobOfferRequest(int foreignerUserCode, int recruitJobCode);
    }
}
