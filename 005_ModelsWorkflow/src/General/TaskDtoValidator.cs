/*
 * FluentValidation validator for TaskDto; it adds no rules.
 */
using FluentValidation;

namespace Models.Workflow.General
{
    public class TaskDtoValidator : AbstractValidator<TaskDto>
    {
    }
}
