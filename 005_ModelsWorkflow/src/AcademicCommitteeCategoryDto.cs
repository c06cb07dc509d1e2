/*
 * An empty DTO; its validator has no rules and always passes.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicCommitteeCategoryDto
    {
    }
    public class AcademicCommitteeCategoryValidator : AbstractValidator<AcademicCommitteeCategoryDto>
    {
    }
}
