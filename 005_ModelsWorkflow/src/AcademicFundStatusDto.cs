/*
 * Declares an empty DTO and a validator containing no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicFundStatusDto
    {
    }
    public class AcademicFundStatusValidator : AbstractValidator<AcademicFundStatusDto>
    {
    }
}
