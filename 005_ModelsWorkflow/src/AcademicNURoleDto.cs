/*
 * AcademicNURoleDto holds no data; validating it always passes, having no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicNURoleDto
    {
    }
    public class AcademicNURoleValidator : AbstractValidator<AcademicNURoleDto>
    {
    }
}
