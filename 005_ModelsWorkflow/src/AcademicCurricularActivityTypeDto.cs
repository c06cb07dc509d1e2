/*
 * Declares an empty DTO; its validator defines no rules, so validation always succeeds.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicCurricularActivityTypeDto
    {
    }
    public class AcademicCurricularActivityTypeValidator : AbstractValidator<AcademicCurricularActivityTypeDto>
    {
    }
}
