/*
 * AcademicProfDevCommunityServiceTypeDto has no properties; its AbstractValidator subclass adds no
 * rules, so validation succeeds.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicProfDevCommunityServiceTypeDto
    {
    }
    public class AcademicProfDevCommunityServiceTypeValidator : AbstractValidator<AcademicProfDevCommunityServiceTypeDto>
    {
    }
}
