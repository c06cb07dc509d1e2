/*
 * Declares OnboardingChecklistTypeDto with no members and a validator that adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class OnboardingChecklistTypeDto
    {
    }

    public class OnboardingChecklistTypeDtoValidator : AbstractValidator<OnboardingChecklistTypeDto>
    {
    }
}
