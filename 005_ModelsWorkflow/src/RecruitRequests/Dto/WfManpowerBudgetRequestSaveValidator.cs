/*
 * FluentValidation validator for WfManpowerBudgetRequestSaveDto that declares no rules.
 */
using FluentValidation;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class WfManpowerBudgetRequestSaveValidator : AbstractValidator<WfManpowerBudgetRequestSaveDto>
    {
    }
}
