/*
 * Holds a SponserRoleCode with English and Arabic names, and a FluentValidation validator that
 * declares no rules, so every instance passes.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicSponserRoleDto
    {
        public int SponserRoleCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
    public class AcademicSponserRoleValidator : AbstractValidator<AcademicSponserRoleDto>
    {
    }
}
