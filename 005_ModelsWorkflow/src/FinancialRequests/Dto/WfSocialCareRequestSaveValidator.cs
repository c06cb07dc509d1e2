/*
 * FluentValidation validator for WfSocialCareRequestSaveDto that declares no rules.
 */
using FluentValidation;

namespace Models.Workflow.FinancialRequests.Dto
{
    public class WfSocialCareRequestSaveValidator : AbstractValidator<WfSocialCareRequestSaveDto>
    {
    }
}
