/*
 * Holds an author order code with English and Arabic names; the validator defines no rules, so any
 * instance passes.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class AcademicAuthorOrderDto
    {
        public int AuthorOrderCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
    public class AcademicAuthorOrderValidator : AbstractValidator<AcademicAuthorOrderDto>
    {
    }
}
