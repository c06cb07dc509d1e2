/*
 * FluentValidation validator for CountryConfigrationDto; it adds no rules.
 */
using FluentValidation;

namespace Models.Workflow.General
{
    public class CountryConfigrationValidator : AbstractValidator<CountryConfigrationDto>
    {
    }
}
