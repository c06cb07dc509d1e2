/*
 * Declares NewSectionDepartRequestDto with no members and a validator that adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class NewSectionDepartRequestDto
    {
    }

    public class NewSectionDepartRequestValidator : AbstractValidator<NewSectionDepartRequestDto>
    {
    }
}
