namespace Models.Workflow.RecruitRequests.Dto
{
    public class SectionPositionAndBudgetCustom
    {
    }
}
