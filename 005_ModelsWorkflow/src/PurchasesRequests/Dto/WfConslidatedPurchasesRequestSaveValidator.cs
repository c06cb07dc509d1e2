/*
 * FluentValidation validator for WfConslidatedPurchasesRequestSaveDto; it adds no rules.
 */
using FluentValidation;

namespace Models.Workflow.PurchasesRequests.Dto
{
    public class WfConslidatedPurchasesRequestSaveValidator : AbstractValidator<WfConslidatedPurchasesRequestSaveDto>
    {
    }
}
