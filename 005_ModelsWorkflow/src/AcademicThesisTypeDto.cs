/*
 * Holds a thesis type code with English and Arabic names, and a FluentValidation validator that
 * declares no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicThesisTypeDto
    {
        public int ThesisTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
    public class AcademicThesisTypeValidator : AbstractValidator<AcademicThesisTypeDto>
    {
    }
}
