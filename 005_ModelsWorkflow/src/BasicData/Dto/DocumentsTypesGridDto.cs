/*
 * Grid row with the same four fields as DocumentsTypesDto, kept as a separate type.
 */
namespace Models.Workflow.BasicData.Dto
{
    public class DocumentsTypesGridDto
    {
        public int DocumentsTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
    }
}
