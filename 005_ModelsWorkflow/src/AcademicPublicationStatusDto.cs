/*
 * AcademicPublicationStatusDto carries no data; its validator declares no rules either.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicPublicationStatusDto
    {
    }
    public class AcademicPublicationStatusValidator : AbstractValidator<AcademicPublicationStatusDto>
    {
    }
}
