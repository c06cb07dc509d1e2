/*
 * Output of a social care request: the nested master request and its code, the type code, the
 * booking start date, the due value and an optional cost.
 */
namespace Models.Workflow.FinancialRequests.Dto
{
    public class WfSocialCareRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
        public int MasterRequestCode { get; set; }
        public int SocialCareTypeCode { get; set; }
        public System.DateTime StartBookingDate { get; set; }
        public double DueValue { get; set; }
        public double? Cost { get; set; }
    }
}
