namespace Models.Workflow.BasicData.Dto
{
    public class NewHireOnboardingChecklistGridDto
    {
    }
}
