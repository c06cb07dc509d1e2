/*
 * Holds an agency nature code plus English and Arabic names; its validator has no rules and
 * accepts any instance.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicAgencyNatureDto
    {
        public int AgencyNatureCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
    public class AcademicAgencyNatureValidator : AbstractValidator<AcademicAgencyNatureDto>
    {
    }
}
