/*
 * Returns a keeping type with its code, both names and its active flag.
 */
namespace Models.Workflow
{
    public class KeepingTypeOutDto
    {
        public int KeepingTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
    }
}
