/*
 * Holds an agency type code with English and Arabic names; the empty validator accepts every
 * instance.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicAgencyTypeDto
    {
        public int AgencyTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
    public class AcademicAgencyTypeValidator : AbstractValidator<AcademicAgencyTypeDto>
    {
    }
}
