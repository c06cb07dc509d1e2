/*
 * Holds a co-extra-curricular location code with English and Arabic names; the paired validator
 * declares no rules, so any instance passes validation.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicCoExtraCurricularLocationDto
    {
        public int CoExtraCurricularLocationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
    public class AcademicCoExtraCurricularLocationValidator : AbstractValidator<AcademicCoExtraCurricularLocationDto>
    {
    }
}
