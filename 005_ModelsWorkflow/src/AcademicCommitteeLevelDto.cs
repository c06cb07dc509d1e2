/*
 * Declares a property-less DTO and a validator with no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicCommitteeLevelDto
    {
    }
    public class AcademicCommitteeLevelValidator : AbstractValidator<AcademicCommitteeLevelDto>
    {
    }
}
