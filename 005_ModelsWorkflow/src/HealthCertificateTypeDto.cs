/*
 * Declares HealthCertificateTypeDto with no members and a validator that adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class HealthCertificateTypeDto
    {
    }

    public class HealthCertificateTypeValidator : AbstractValidator<HealthCertificateTypeDto>
    {
    }
}
