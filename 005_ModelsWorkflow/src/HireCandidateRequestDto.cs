/*
 * Declares HireCandidateRequestDto with no members and a validator that adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class HireCandidateRequestDto
    {
    }

    public class HireCandidateRequestValidator : AbstractValidator<HireCandidateRequestDto>
    {
    }
}
