/*
 * FluentValidation validator for WfStoreTransactionRequestSaveDto; it adds no rules.
 */
using FluentValidation;

namespace Models.Workflow.InventoryRequests.Dto
{
    public class WfStoreTransactionRequestSaveValidator : AbstractValidator<WfStoreTransactionRequestSaveDto>
    {
    }
}
