/*
 * FluentValidation validator for EmployeeRuleFilterDto; it adds no rules.
 */
using FluentValidation;

namespace Models.Workflow.General
{
    public class EmployeeRuleFilterValidator : AbstractValidator<EmployeeRuleFilterDto>
    {
    }
}
