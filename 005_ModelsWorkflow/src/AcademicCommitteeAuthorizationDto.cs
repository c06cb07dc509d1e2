/*
 * Declares a DTO with no properties and a validator that declares no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicCommitteeAuthorizationDto
    {
    }
    public class AcademicCommitteeAuthorizationValidator : AbstractValidator<AcademicCommitteeAuthorizationDto>
    {
    }
}
