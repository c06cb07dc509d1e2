using System.Collections.Generic;
using DAL.Workflow.Entities.RecruitRequests;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface IHireCandidateRequestRepo : IMasterRequestDetailRepo<HireCandidateRequest>
    {
        /// <summary>
        /// The foreigner users of the approved, not canceled hire candidate requests for the
        /// recruit job positions.
        /// </summary>
        List<int> GetForeignerUsersCodeHaveApprovalReq(List<string> recruitJobPositionCodeList);
    }
}
