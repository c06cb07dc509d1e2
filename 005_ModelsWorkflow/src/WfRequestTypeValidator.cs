/*
 * FluentValidation validator for WfRequestTypeDto that declares no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class WfRequestTypeValidator : AbstractValidator<WfRequestTypeDto>
    {
    }
}
