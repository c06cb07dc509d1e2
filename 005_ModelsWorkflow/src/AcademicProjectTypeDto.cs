/*
 * AcademicProjectTypeDto is empty, and its validator checks nothing, having no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicProjectTypeDto
    {
    }
    public class AcademicProjectTypeValidator : AbstractValidator<AcademicProjectTypeDto>
    {
    }
}
