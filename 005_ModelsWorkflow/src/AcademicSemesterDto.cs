/*
 * Holds a semester's numeric code with English and Arabic names, and a FluentValidation validator
 * that declares no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicSemesterDto
    {
        public int SemesterCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
    public class AcademicSemesterValidator : AbstractValidator<AcademicSemesterDto>
    {
    }
}
