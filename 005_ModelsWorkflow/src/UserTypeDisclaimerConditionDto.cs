/*
 * Join row linking a user type to a disclaimer condition, with its own code.
 */
namespace Models.Workflow
{
    public class UserTypeDisclaimerConditionDto
    {
        public int UserTypeDisclaimerConditionCode { get; set; }
        public int UserTypeCode { get; set; }
        public int DisclaimerConditionCode { get; set; }
    }
}
