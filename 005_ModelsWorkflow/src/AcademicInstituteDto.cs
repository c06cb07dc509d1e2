/*
 * AcademicInstituteDto carries no properties; its FluentValidation validator declares no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicInstituteDto
    {
    }
    public class AcademicInstituteValidator : AbstractValidator<AcademicInstituteDto>
    {
    }
}
