/*
 * AcademicPublicationTypeDto has no properties, and its validator defines no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicPublicationTypeDto
    {
    }
    public class AcademicPublicationTypeValidator : AbstractValidator<AcademicPublicationTypeDto>
    {
    }
}
