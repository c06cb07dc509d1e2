/*
 * AcademicOutcomeTypeDto declares no properties, and its validator declares no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicOutcomeTypeDto
    {
    }
    public class AcademicOutcomeTypeValidator : AbstractValidator<AcademicOutcomeTypeDto>
    {
    }
}
