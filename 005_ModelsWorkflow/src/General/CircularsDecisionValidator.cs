/*
 * FluentValidation validator for CircularsDecisionDto; it adds no rules.
 */
using FluentValidation;

namespace Models.Workflow.General
{
    public class CircularsDecisionValidator : AbstractValidator<CircularsDecisionDto>
    {
    }
}
