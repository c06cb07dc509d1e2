/*
 * An empty DTO paired with a FluentValidation validator that declares no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class WfResidenceRequestSaveDto
    {
    }

    public class WfResidenceRequestSaveValidator : AbstractValidator<WfResidenceRequestSaveDto>
    {
    }
}
