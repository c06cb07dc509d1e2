/*
 * Pairs a finger area's code with its short display name.
 */
namespace Models.Workflow
{
    public class FingerAreaCodeAndShortNameDto
    {
        public int FingerAreaCode { get; set; }
        public string ShortName { get; set; }
    }
}
