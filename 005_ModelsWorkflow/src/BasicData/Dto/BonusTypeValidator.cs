/*
 * FluentValidation validator for BonusTypeDto that declares no rules, so every instance validates.
 */
using FluentValidation;

namespace Models.Workflow.BasicData.Dto
{
    public class BonusTypeValidator : AbstractValidator<BonusTypeDto>
    {
    }
}
