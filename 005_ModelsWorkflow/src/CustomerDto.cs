/*
 * An empty type paired with a FluentValidation validator that defines no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class CustomerDto
    {
    }

    public class CustomerValidator : AbstractValidator<CustomerDto>
    {
    }
}
