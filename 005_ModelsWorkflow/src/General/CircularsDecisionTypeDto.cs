/*
 * Names a circular or decision type in English and Arabic, with an active flag.
 */
namespace Models.Workflow.General
{
    public class CircularsDecisionTypeDto
    {
        public int CircularsDecisionTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
    }
}
