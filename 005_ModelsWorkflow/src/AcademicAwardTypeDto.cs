/*
 * Holds an award type code with English and Arabic names; the validator declares no rules and
 * accepts everything.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicAwardTypeDto
    {
        public int AwardTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
    public class AcademicAwardTypeValidator : AbstractValidator<AcademicAwardTypeDto>
    {
    }
}
