/*
 * AcademicResearchProfileTypeDto holds no properties; its validator registers no rules, so
 * everything passes.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicResearchProfileTypeDto
    {
    }
    public class AcademicResearchProfileTypeValidator : AbstractValidator<AcademicResearchProfileTypeDto>
    {
    }
}
