/*
 * FluentValidation validator for WfMasterRequestDto that declares no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class WfMasterRequestValidator : AbstractValidator<WfMasterRequestDto>
    {
    }
}
