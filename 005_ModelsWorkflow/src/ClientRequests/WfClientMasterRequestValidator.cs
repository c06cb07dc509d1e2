/*
 * FluentValidation validator for WfClientMasterRequestDto that declares no rules, so any instance
 * passes.
 */
using FluentValidation;

namespace Models.Workflow.ClientRequests
{
    public class WfClientMasterRequestValidator : AbstractValidator<WfClientMasterRequestDto>
    {
    }
}
