/*
 * Holds an activity type code with English and Arabic names; the validator declares no rules, so
 * every instance passes.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicActivityTypeDto
    {
        public int ActivityTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
    public class AcademicActivityTypeValidator : AbstractValidator<AcademicActivityTypeDto>
    {
    }
}
