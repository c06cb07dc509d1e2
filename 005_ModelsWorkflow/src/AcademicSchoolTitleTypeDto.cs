/*
 * AcademicSchoolTitleTypeDto has no fields, and its validator sets up no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicSchoolTitleTypeDto
    {
    }
    public class AcademicSchoolTitleTypeValidator : AbstractValidator<AcademicSchoolTitleTypeDto>
    {
    }
}
