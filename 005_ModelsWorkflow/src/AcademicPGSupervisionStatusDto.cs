/*
 * AcademicPGSupervisionStatusDto carries no fields; its validator sets no rules, so validation
 * passes.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicPGSupervisionStatusDto
    {
    }
    public class AcademicPGSupervisionStatusValidator : AbstractValidator<AcademicPGSupervisionStatusDto>
    {
    }
}
