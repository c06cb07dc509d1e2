/*
 * Ties a job offer and recruit job to a master request, whose full record travels in
 * MasterRequestCodeNavigation.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    public class JobOfferRequestDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
        public int MasterRequestCode { get; set; }
        public int JobOfferCode { get; set; }
        public int RecruitJobCode { get; set; }
        public string SectionCode { get; set; }
    }
}
