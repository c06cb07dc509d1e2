/*
 * Declares FollowRequestDto with no members and a validator that adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class FollowRequestDto
    {
    }

    public class FollowRequestValidator : AbstractValidator<FollowRequestDto>
    {
    }
}
