/*
 * FluentValidation validator for CasualRequestDto; it adds no rules.
 */
using FluentValidation;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class CasualRequestValidator : AbstractValidator<CasualRequestDto>
    {
    }
}
