/*
 * Groups one new hire request code with its list of onboarding check items.
 */
using System.Collections.Generic;

namespace Models.Workflow.BasicData.Dto
{
    public class NewHireOnboardingChecklistDto
    {
        public int NewHireRequestCode { get; set; }
        public List<NewHireOnboardingChecksDto> Checks { get; set; }
    }
}
