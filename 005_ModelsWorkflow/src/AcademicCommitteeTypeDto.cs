/*
 * A DTO without properties; its validator has no rules to check.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicCommitteeTypeDto
    {
    }
    public class AcademicCommitteeTypeValidator : AbstractValidator<AcademicCommitteeTypeDto>
    {
    }
}
