/*
 * Declares MedicalInsuranceRequestDto with no members and a validator that adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class MedicalInsuranceRequestDto
    {
    }

    public class MedicalInsuranceRequestValidator : AbstractValidator<MedicalInsuranceRequestDto>
    {
    }
}
