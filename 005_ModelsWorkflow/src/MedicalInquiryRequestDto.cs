/*
 * Declares MedicalInquiryRequestDto with no members and a validator that adds no rules.
 */
using FluentValidation;

namespace Models.Workflow
{
    public class MedicalInquiryRequestDto
    {
    }

    public class MedicalInquiryRequestValidator : AbstractValidator<MedicalInquiryRequestDto>
    {
    }
}
