/*
 * Declares PrintBusinessCardRequestDto with no members and a validator that adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class PrintBusinessCardRequestDto
    {
    }

    public class PrintBusinessCardRequestValidator : AbstractValidator<PrintBusinessCardRequestDto>
    {
    }
}
