/*
 * One onboarding check on a new hire request: the checklist type, whether it is ticked, and
 * free-text notes.
 */
namespace Models.Workflow.BasicData.Dto
{
    public class NewHireOnboardingChecksDto
    {
        public int NewHireOnboardingChecklistCode { get; set; }
        public int NewHireRequestCode { get; set; }
        public int OnboardingChecklistTypeCode { get; set; }
        public bool IsChecked { get; set; }
        public string Notes { get; set; }
    }
}
