/*
 * FluentValidation validator for BlockedPasswordsDto; it adds no rules.
 */
using FluentValidation;

namespace Models.Workflow.General
{
    public class BlockedPasswordsValidator : AbstractValidator<BlockedPasswordsDto>
    {
    }
}
