/*
 * AcademicScientificActivityTypeDto is empty; its validator defines no rules, so validation
 * passes.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicScientificActivityTypeDto
    {
    }
    public class AcademicScientificActivityTypeValidator : AbstractValidator<AcademicScientificActivityTypeDto>
    {
    }
}
