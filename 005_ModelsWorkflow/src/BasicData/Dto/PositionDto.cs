/*
 * Position entry keyed by a string code, with English and Arabic names.
 */
namespace Models.Workflow.BasicData.Dto
{
    public class PositionDto
    {
        public string PositionCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
    }
}
