/*
 * AcademicRelevanceTypeDto declares nothing; its validator likewise registers no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicRelevanceTypeDto
    {
    }
    public class AcademicRelevanceTypeValidator : AbstractValidator<AcademicRelevanceTypeDto>
    {
    }
}
