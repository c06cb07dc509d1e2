/*
 * Declares FingerPrintTypeDto with no members and a validator that adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class FingerPrintTypeDto
    {
    }

    public class FingerPrintTypeValidator : AbstractValidator<FingerPrintTypeDto>
    {
    }
}
