/*
 * FluentValidation validator for CircularsDecisionTypeDto; it adds no rules.
 */
using FluentValidation;

namespace Models.Workflow.General
{
    public class CircularsDecisionTypeValidator : AbstractValidator<CircularsDecisionTypeDto>
    {
    }
}
