/*
 * AcademicScopusCategoryDto has no properties, and its validator has no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicScopusCategoryDto
    {
    }
    public class AcademicScopusCategoryValidator : AbstractValidator<AcademicScopusCategoryDto>
    {
    }
}
