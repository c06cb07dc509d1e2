using System.Collections.Generic;

namespace Models.Workflow
{
    /// <summary>
    /// The whole set of disclaimer conditions of one user type: saving replaces the stored set.
    /// </summary>
    public class SaveUserTypeDisclaimerConditionDto
    {
        public int UserTypeCode { get; set; }
        public List<int> DisclaimerConditionCodes { get; set; } = new List<int>();
    }
}
