/*
 * Declares an empty AssignmentRequestDto and a FluentValidation validator for it with no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AssignmentRequestDto
    {
    }

    public class AssignmentRequestValidator : AbstractValidator<AssignmentRequestDto>
    {
    }
}
