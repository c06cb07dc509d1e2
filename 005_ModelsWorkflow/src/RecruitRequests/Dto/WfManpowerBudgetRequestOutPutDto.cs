/*
 * Carries a manpower budget request's details: its master request, both as an object and as a
 * code, its section, year and period, and a section manager approval flag.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// The details of a manpower budget request.
    /// </summary>
    public class WfManpowerBudgetRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
        public int MasterRequestCode { get; set; }
        public string SectionCode { get; set; }
        public bool ApproveSectionManager { get; set; }
        public int PYear { get; set; }
        public int Period { get; set; }
    }
}
