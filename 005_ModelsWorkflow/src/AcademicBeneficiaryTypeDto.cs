/*
 * Holds a beneficiary type code with English and Arabic names; its validator has no rules, so
 * every instance is valid.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicBeneficiaryTypeDto
    {
        public int BeneficiaryTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
    public class AcademicBeneficiaryTypeValidator : AbstractValidator<AcademicBeneficiaryTypeDto>
    {
    }
}
