/*
 * Holds the fields used to update a health certificate on a master request, with Gregorian dates
 * and separate Hijri strings. It also defines the rules that validate the card number and issue
 * place before the update is made.
 */
using FluentValidation;
using Models.Workflow.Resource;
using System;

namespace Models.Workflow
{
    public class UpdateHealthCertificateRequestPropertyDto
    {
        public int? MasterRequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public int? HealthCertificateTypeCode { get; set; }
        public string CardNumber { get; set; }
        public string IssuePlace { get; set; }
        public DateTime? ExpireDate { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? EndTrainingDate { get; set; }
        public string IssueDateHijri { get; set; }
        public string ExpireDateHijri { get; set; }
        public string EndTrainingDateHijri { get; set; }
    }
    /// <summary>
    /// Validates only CardNumber and IssuePlace. The other properties, including the dates, are not
    /// checked here.
    /// </summary>
    public class UpdateHealthCertificateRequestPropertyDtoValidator : AbstractValidator<UpdateHealthCertificateRequestPropertyDto>
    {
        public UpdateHealthCertificateRequestPropertyDtoValidator()
        {
            // The card number must not be empty or null and may be at most 12 characters. Each
            // WithMessage applies only to the rule just before it. Issue place follows the same
            // pattern with a limit of 20 characters.
            RuleFor(x => x.CardNumber).NotEmpty().NotNull().WithMessage(WorkflowCommonRes.MsgCardNumberRequired).MaximumLength(12).WithMessage(WorkflowCommonRes.CardNumberMaxLength);
            RuleFor(x => x.IssuePlace).NotEmpty().NotNull().WithMessage(WorkflowCommonRes.MsgIssuePlaceRequired).MaximumLength(20).WithMessage(WorkflowCommonRes.IssuePlaceMaxLength);
        }
    }
}
