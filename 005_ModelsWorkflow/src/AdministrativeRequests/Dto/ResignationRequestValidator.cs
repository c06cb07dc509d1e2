/*
 * Supplies a FluentValidation validator for ResignationRequestDto that declares no rules.
 */
using FluentValidation;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    public class ResignationRequestValidator : AbstractValidator<ResignationRequestDto>
    {
    }
}
