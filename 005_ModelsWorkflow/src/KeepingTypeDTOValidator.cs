/*
 * FluentValidation validator for KeepingTypeDto; it adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class KeepingTypeDTOValidator : AbstractValidator<KeepingTypeDto>
    {
    }
}
