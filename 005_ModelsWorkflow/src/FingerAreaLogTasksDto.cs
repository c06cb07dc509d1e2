using FluentValidation;

namespace Models.Workflow
{
    public class FingerAreaLogTasksDto
    {
    }

    public class FingerAreaLogTasksDtoValidator : AbstractValidator<FingerAreaLogTasksDto>
    {
    }
}
