using FluentValidation;

namespace Models.Workflow.GeneralRequests.Dto
{
    public class GeneralRequestTypeCategoryDtoValidator : AbstractValidator<GeneralRequestTypeCategoryDto>
    {
    }
}
