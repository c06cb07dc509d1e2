/*
 * AcademicProgramTitleTypeDto has no members; its validator holds no validation rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicProgramTitleTypeDto
    {
    }
    public class AcademicProgramTitleTypeValidator : AbstractValidator<AcademicProgramTitleTypeDto>
    {
    }
}
