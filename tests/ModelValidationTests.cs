/*
 * Checks three pieces of model logic directly, with no web host: the health certificate
 * validator's messages, the conversion of a shift colour to hex, and the sort column that the
 * tracker search adds.
 */
using DALTATO.ExtensionMethods.Paging;
using Models.Workflow;
using System.Linq;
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

            // Twelve characters pass and thirteen give CardNumberMaxLength, so twelve is the
            // longest card number accepted. A null issue place gives the required message.
            Assert.True(validator.Validate(new UpdateHealthCertificateRequestPropertyDto { CardNumber = "123456789012", IssuePlace = "Riyadh" }).IsValid);

            var result = validator.Validate(new UpdateHealthCertificateRequestPropertyDto { CardNumber = "1234567890123", IssuePlace = null });
            Assert.Contains(result.Errors, e => e.ErrorMessage == WorkflowCommonRes.CardNumberMaxLength);
            Assert.Contains(result.Errors, e => e.ErrorMessage == WorkflowCommonRes.MsgIssuePlaceRequired);
        }

        [Fact]
        public void ShiftColourKeepsRedInTheLowestByteAndShiftZeroHasTheDefaultColour()
        {
            // 255 is 0x0000FF and comes out as #FF0000, while 16711680 is 0xFF0000 and comes out
            // as #0000FF. The lowest byte therefore becomes the first hex pair. With ShiftCode 0
            // the colour value is ignored.
            Assert.Equal("#FF0000", new ShiftTypeDto { ShiftCode = 1, ShiftColor = 255 }.ConvertColorToHex());
            Assert.Equal("#0000FF", new ShiftTypeDto { ShiftCode = 1, ShiftColor = 16711680 }.ConvertColorToHex());
            Assert.Equal("#348dc9", new ShiftTypeDto { ShiftCode = 0, ShiftColor = 255 }.ConvertColorToHex());
        }

        [Fact]
        public void TrackerSortByCustomColumnIsAddedAfterTheGivenSort()
        {
            var search = new RequestTrackerSearchDto { PagingRequest = new PagingRequest { Sort = new[] { new SortObject { ColumnName = "RequestCode" } } } };
            // The given RequestCode sort stays first, and a descending CreationDate sort is
            // appended after it.
            search.SetSortByCustomColumn();
            Assert.Equal(new[] { "RequestCode", "CreationDate" }, search.PagingRequest.Sort.Select(s => s.ColumnName));
            Assert.Equal(SortDirection.Descending, search.PagingRequest.Sort[1].SortDirection);
        }
    }
}
