/*
 * New-job details of a master request: the section code and a link back to the master request.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    public class WfNewJobRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestsCodeNavigation { get; set; }
        public int MasterRequestCode { get; set; }
        public string SectionCode { get; set; }
    }
}
