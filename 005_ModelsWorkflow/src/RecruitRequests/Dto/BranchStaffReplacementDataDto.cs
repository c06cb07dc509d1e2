/*
 * Counts active, left and requested employees for a branch staff replacement.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    public class BranchStaffReplacementDataDto
    {
        public int ActiveEmployeesCount { get; set; }
        public int LeftEmployeesCount { get; set; }
        public int RequestedEmployeesCount { get; set; }
    }
}
