/*
 * Holds a keeping type's English and Arabic names and active flag, without a code.
 */
namespace Models.Workflow
{
    public class KeepingTypeDto
    {
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
    }
}
