/*
 * An empty request type plus a FluentValidation validator with no rules, which always validates.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class BackToWorkRequestDto
    {
    }

    public class BackToWorkRequestValidator : AbstractValidator<BackToWorkRequestDto>
    {
    }
}
