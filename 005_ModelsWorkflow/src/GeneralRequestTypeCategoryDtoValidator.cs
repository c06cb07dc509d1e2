/*
 * FluentValidation validator for GeneralRequestTypeCategoryDto; it adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class GeneralRequestTypeCategoryDtoValidator : AbstractValidator<GeneralRequestTypeCategoryDto>
    {
    }
}
