using FluentValidation;

namespace Models.Workflow.PurchasesRequests.Dto
{
    public class WfPurchasesRequestSaveValidator : AbstractValidator<WfPurchasesRequestSaveDto>
    {
        public WfPurchasesRequestSaveValidator()
        {
            // The service stores the purchases request from this member.
            RuleFor(p => p.PurchasesRequestNavigations).NotNull();
        }
    }
}
