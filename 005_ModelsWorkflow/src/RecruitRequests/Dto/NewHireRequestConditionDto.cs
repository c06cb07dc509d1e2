/*
 * One condition checked on a new-hire request, with its name and whether it is fulfilled.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewHireRequestConditionDto
    {
        public int PositionConditionCode { get; set; }
        public string ConditionName { get; set; }
        public bool IsFulfilled { get; set; }
    }
}
