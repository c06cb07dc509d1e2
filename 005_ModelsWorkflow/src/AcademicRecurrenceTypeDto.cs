/*
 * AcademicRecurrenceTypeDto is an empty class, with a validator that has no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicRecurrenceTypeDto
    {
    }
    public class AcademicRecurrenceTypeValidator : AbstractValidator<AcademicRecurrenceTypeDto>
    {
    }
}
