/*
 * Declares HousingEmployeeRequestDto with no members and a validator that adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class HousingEmployeeRequestDto
    {
    }

    public class HousingEmployeeRequestValidator : AbstractValidator<HousingEmployeeRequestDto>
    {
    }
}
