/*
 * FluentValidation validator for WfNewJobRequestSaveDto that declares no rules.
 */
using FluentValidation;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class WfNewJobRequestSaveValidator : AbstractValidator<WfNewJobRequestSaveDto>
    {
    }
}
