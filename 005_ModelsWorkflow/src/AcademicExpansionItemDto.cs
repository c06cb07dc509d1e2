/*
 * A property-less DTO whose validator declares no rules at all.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicExpansionItemDto
    {
    }
    public class AcademicExpansionItemValidator : AbstractValidator<AcademicExpansionItemDto>
    {
    }
}
