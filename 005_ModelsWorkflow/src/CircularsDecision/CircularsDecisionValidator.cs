using FluentValidation;

namespace Models.CircularsDecision
{
    public class CircularsDecisionValidator : AbstractValidator<CircularsDecisionDto>
    {
    }
}
