/*
 * AcademicProfDevCommunityServiceStatusDto is an empty class, paired with a validator that defines
 * no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicProfDevCommunityServiceStatusDto
    {
    }
    public class AcademicProfDevCommunityServiceStatusValidator : AbstractValidator<AcademicProfDevCommunityServiceStatusDto>
    {
    }
}
