/*
 * AcademicLogisticDto has no members, and its validator adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicLogisticDto
    {
    }
    public class AcademicLogisticValidator : AbstractValidator<AcademicLogisticDto>
    {
    }
}
