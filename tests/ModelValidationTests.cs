using Models.Workflow;
using Models.Workflow.Resource;
using Xunit;

namespace Workflow.Tests
{
    public class ModelValidationTests
    {
        [Fact]
        public void HealthCertificateValidatorRefusesMissingAndOverlongFields()
        {
            var validator = new UpdateHealthCertificateRequestPropertyDtoValidator();

            Assert.True(validator.Validate(new UpdateHealthCertificateRequestPropertyDto { CardNumber = "123456789012", IssuePlace = "Riyadh" }).IsValid);

            var result = validator.Validate(new UpdateHealthCertificateRequestPropertyDto { CardNumber = "1234567890123", IssuePlace = null });
            Assert.Contains(result.Errors, e => e.ErrorMessage == WorkflowCommonRes.CardNumberMaxLength);
            Assert.Contains(result.Errors, e => e.ErrorMessage == WorkflowCommonRes.MsgIssuePlaceRequired);
        }
    }
}
