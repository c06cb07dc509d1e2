/*
 * FluentValidation validator for WfPurchasesRequestSaveDto; it adds no rules.
 */
using FluentValidation;

namespace Models.Workflow.PurchasesRequests.Dto
{
    public class WfPurchasesRequestSaveValidator : AbstractValidator<WfPurchasesRequestSaveDto>
    {
    }
}
