/*
 * Links one condition code to a master request code.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewJobRequestConditionDto
    {
        public int MasterRequestConditionCode { get; set; }
        public int MasterRequestCode { get; set; }
    }
}
