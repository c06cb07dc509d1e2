/*
 * Links a log id to a finger area unit code; its FluentValidation validator adds no rules, so
 * every instance passes.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class FingerAreaLogUnitsDto
    {
        public int FingerAreaLogId { get; set; }
        public int FingerAreaUnitCode { get; set; }
    }

    public class FingerAreaLogUnitsDtoValidator : AbstractValidator<FingerAreaLogUnitsDto>
    {
    }
}
