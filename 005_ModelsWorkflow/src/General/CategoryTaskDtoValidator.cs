/*
 * FluentValidation validator for CategoryTaskDto; it adds no rules.
 */
using FluentValidation;

namespace Models.Workflow.General
{
    public class CategoryTaskDtoValidator : AbstractValidator<CategoryTaskDto>
    {
    }
}
