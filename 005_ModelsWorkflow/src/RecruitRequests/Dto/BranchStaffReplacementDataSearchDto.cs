/*
 * Selects replacement counts by a location byte code, section code and position code.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    public class BranchStaffReplacementDataSearchDto
    {
        public byte LocationCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
    }
}
