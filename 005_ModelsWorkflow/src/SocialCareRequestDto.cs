/*
 * An empty DTO paired with a FluentValidation validator that declares no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class SocialCareRequestDto
    {
    }

    public class SocialCareRequestValidator : AbstractValidator<SocialCareRequestDto>
    {
    }
}
