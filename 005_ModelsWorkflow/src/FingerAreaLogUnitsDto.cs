using FluentValidation;

namespace Models.Workflow
{
    public class FingerAreaLogUnitsDto
    {
    }

    public class FingerAreaLogUnitsDtoValidator : AbstractValidator<FingerAreaLogUnitsDto>
    {
    }
}
