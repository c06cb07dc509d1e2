/*
 * Links a log id to a position task code; its FluentValidation validator adds no rules, so every
 * instance passes.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class FingerAreaLogTasksDto
    {
        public int FingerAreaLogId { get; set; }
        public int PositionTasksCode { get; set; }
    }

    public class FingerAreaLogTasksDtoValidator : AbstractValidator<FingerAreaLogTasksDto>
    {
    }
}
