/*
 * Declares MissionRequestDto with no members and a validator that adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class MissionRequestDto
    {
    }

    public class MissionRequestValidator : AbstractValidator<MissionRequestDto>
    {
    }
}
