/*
 * Hire candidate request repository built on MasterRequestDetailRepo with WF_HireCandidateRequest
 * as the detail, adding a lookup of foreigner users.
 */
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class HireCandidateRequestRepo : MasterRequestDetailRepo<HireCandidateRequest>, IHireCandidateRequestRepo
    {
        public HireCandidateRequestRepo(WorkflowContext context) : base(context, p => p.WF_HireCandidateRequest)
        {
        }

        /// <summary>
        /// Contains becomes a SQL IN list, so an empty list matches nothing. Only approved,
        /// uncanceled requests with a foreigner user count, and each user code appears once.
        /// </summary>
        public List<int> GetForeignerUsersCodeHaveApprovalReq(List<string> recruitJobPositionCodeList)
        {
            return Requests().Where(p => recruitJobPositionCodeList.Contains(p.WF_HireCandidateRequest.RecruitJobPositionCode)
                                         && p.DepartmentApproval == (byte)departmentApproval.Approved && !p.Canceled && p.ForeignerUserCode.HasValue)
                             .Select(p => p.ForeignerUserCode.Value).Distinct().ToList();
        }
    }
}
