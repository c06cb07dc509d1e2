/*
 * An empty DTO paired with a FluentValidation validator that declares no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class RenewContractRequestDto
    {
    }

    public class RenewContractRequestValidator : AbstractValidator<RenewContractRequestDto>
    {
    }
}
