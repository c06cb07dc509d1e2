/*
 * Declares IntroductionletterRequestDto with no members and a validator that adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class IntroductionletterRequestDto
    {
    }

    public class IntroductionletterRequestValidator : AbstractValidator<IntroductionletterRequestDto>
    {
    }
}
