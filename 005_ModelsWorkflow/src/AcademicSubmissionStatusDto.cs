/*
 * Holds a submission status code with English and Arabic names, and a FluentValidation validator
 * that declares no rules, so every instance passes.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicSubmissionStatusDto
    {
        public int SubmissionStatusCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
    public class AcademicSubmissionStatusValidator : AbstractValidator<AcademicSubmissionStatusDto>
    {
    }
}
