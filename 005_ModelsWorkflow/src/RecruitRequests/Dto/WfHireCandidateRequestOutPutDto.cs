/*
 * Hire-candidate details of a master request, with a link back to that request.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    public class WfHireCandidateRequestOutPutDto
    {
        /// <summary>
        /// Filling this and WfMasterRequestDto.WF_HireCandidateRequest for the same pair makes a
        /// reference cycle.
        /// </summary>
        public WfMasterRequestDto WFMasterRequestsCodeNavigation { get; set; }
        public int MasterRequestCode { get; set; }
        public long NewEmployeesRequestCode { get; set; }
        public string RecruitJobPositionCode { get; set; }
    }
}
