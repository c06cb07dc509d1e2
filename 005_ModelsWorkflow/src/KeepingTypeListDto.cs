/*
 * Pairs a keeping type code with its display name for lists.
 */
namespace Models.Workflow
{
    public class KeepingTypeListDto
    {
        public int KeepingTypeCode { get; set; }
        public string KeepingTypeName { get; set; }
    }
}
