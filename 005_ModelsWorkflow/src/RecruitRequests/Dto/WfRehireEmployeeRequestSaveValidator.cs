/*
 * FluentValidation validator for WfRehireEmployeeRequestSaveDto that declares no rules.
 */
using FluentValidation;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class WfRehireEmployeeRequestSaveValidator : AbstractValidator<WfRehireEmployeeRequestSaveDto>
    {
    }
}
