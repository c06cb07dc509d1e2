/*
 * FluentValidation validator for WfAssignmentRequestSaveDto that declares no rules.
 */
using FluentValidation;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class WfAssignmentRequestSaveValidator : AbstractValidator<WfAssignmentRequestSaveDto>
    {
    }
}
