/*
 * An empty DTO whose validator defines no rules, so it always passes.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicCommitteeRoleDto
    {
    }
    public class AcademicCommitteeRoleValidator : AbstractValidator<AcademicCommitteeRoleDto>
    {
    }
}
