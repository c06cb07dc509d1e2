/*
 * Declares PositionTasksDto with no members and a validator that adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class PositionTasksDto
    {
    }

    public class PositionTasksValidator : AbstractValidator<PositionTasksDto>
    {
    }
}
