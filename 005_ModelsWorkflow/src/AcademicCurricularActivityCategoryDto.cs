/*
 * A DTO with no properties, paired with a validator that has no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicCurricularActivityCategoryDto
    {
    }
    public class AcademicCurricularActivityCategoryValidator : AbstractValidator<AcademicCurricularActivityCategoryDto>
    {
    }
}
