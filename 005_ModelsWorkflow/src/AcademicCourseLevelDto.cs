/*
 * Declares an empty DTO and a validator that declares no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicCourseLevelDto
    {
    }
    public class AcademicCourseLevelValidator : AbstractValidator<AcademicCourseLevelDto>
    {
    }
}
