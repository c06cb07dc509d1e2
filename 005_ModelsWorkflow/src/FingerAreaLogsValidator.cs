/*
 * FluentValidation validator for FingerAreaLogInProjectDto; it adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class FingerAreaLogsValidator : AbstractValidator<FingerAreaLogInProjectDto>
    {
    }
}
