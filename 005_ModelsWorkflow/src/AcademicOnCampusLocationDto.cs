/*
 * An empty AcademicOnCampusLocationDto and a validator for it with no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicOnCampusLocationDto
    {
    }
    public class AcademicOnCampusLocationValidator : AbstractValidator<AcademicOnCampusLocationDto>
    {
    }
}
